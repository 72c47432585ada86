/*
 * Swaps the player between robot and plane forms through a shared transformation model. Each click
 * handler hides the current form and its controls, places the model at that form's pose, points
 * the camera at camRef and plays an animation. A coroutine then hides the model, shows the other
 * form with its controls, and sets the camera's target, distance, height and angle for that form.
 * GamePlayUIController.isPlaneSelected and mccScript.ChangeTarget are updated so that other UI
 * follows the switch.
 */
using UnityEngine;
using System.Collections;

public class RoboTransformation : MonoBehaviour {
    GameObject gpuic, mc;
    public Transform camRef, posRef;
    public GameObject planeTransformation, Robot, RoboCamRef, Plane;
    public GameObject PlaneControls, RoboControls;
    public static int TransfortoRoboAch;
    public MapCanvasController mccScript;
    // Use this for initialization
    void Start () {
        // The main camera is cached here; every switch reads its VehicleCamera component.
        mc = GameObject.FindWithTag("MainCamera");
        gpuic = GameObject.FindGameObjectWithTag("GameControllerUI");
    }
	
	// Update is called once per frame
	void Update () {
    }
    /// <summary>
    /// Robot to plane: plays BackAnim on the transformation model, then WaitPlane shows the plane
    /// after 7 seconds.
    /// </summary>
    public void OnRoboClick()
    {
        GamePlayUIController.isPlaneSelected = false;
        RoboControls.SetActive(false);
        // The model takes the robot's pose before the robot is hidden, so the animation starts
        // where the robot stood.
        planeTransformation.transform.position = Robot.transform.position;
        planeTransformation.transform.rotation = Quaternion.Euler(Robot.transform.eulerAngles.x,Robot.transform.eulerAngles.y,Robot.transform.eulerAngles.z);
        Robot.SetActive(false);
        planeTransformation.SetActive(true);
        mc.GetComponent<VehicleCamera>().target = camRef.transform;
        planeTransformation.GetComponent<Animator>().Play("BackAnim");
        StartCoroutine(WaitPlane());
    }
    /// <summary>
    /// Plane to robot: plays "Take 001", then WaitRobot shows the robot after 6 seconds. The
    /// coroutines overlap if both are triggered within that time.
    /// </summary>
    public void OnPlaneClick()
    {
        GamePlayUIController.isPlaneSelected = true;
        Plane.SetActive(false);
        PlaneControls.SetActive(false);
        planeTransformation.SetActive(true);
        planeTransformation.transform.position = Plane.transform.position;
        planeTransformation.transform.rotation= Quaternion.Euler(Plane.transform.eulerAngles.x,Plane.transform.eulerAngles.y,Plane.transform.eulerAngles.z);
        mc.GetComponent<VehicleCamera>().target = camRef.transform;
        planeTransformation.GetComponent<Animator>().Play("Take 001");

        StartCoroutine(WaitRobot());
    }
    IEnumerator WaitPlane()
    {
        yield return new WaitForSeconds(7.0f);
        planeTransformation.SetActive(false);
        // The plane appears at posRef raised 5 units, not where the model played. A posRef at y 10
        // puts the plane at y 15.
        Plane.transform.position = posRef.transform.position;
        Plane.transform.rotation = posRef.transform.rotation;
        Plane.transform.position = new Vector3(Plane.transform.position.x,Plane.transform.position.y+5.0f,Plane.transform.position.z);
        Plane.SetActive(true);
        PlaneControls.SetActive(true);
        mc.GetComponent<VehicleCamera>().target = Plane.transform;
        mccScript.ChangeTarget(true);
        // These camera values frame the plane; WaitRobot later replaces them with the robot's
        // values.
        mc.GetComponent<VehicleCamera>().distance = 22.5f;
        mc.GetComponent<VehicleCamera>().height = -0.7f;
        mc.GetComponent<VehicleCamera>().Angle = 23.18f;
    }
    IEnumerator WaitRobot()
    {
        yield return new WaitForSeconds(6.0f);
        // The robot takes the model's pose at the moment the wait ends, so it reappears where the
        // transformation happened.
        Robot.transform.position = planeTransformation.transform.position;
        Robot.transform.rotation = Quaternion.Euler(planeTransformation.transform.eulerAngles.x,planeTransformation.transform.eulerAngles.y,planeTransformation.transform.eulerAngles.z);
        RoboControls.SetActive(true);
        mccScript.ChangeTarget(false);
        planeTransformation.SetActive(false);
        Robot.SetActive(true);
        mc.GetComponent<VehicleCamera>().target = RoboCamRef.transform;
        mc.GetComponent<VehicleCamera>().distance = 14.48f;
        mc.GetComponent<VehicleCamera>().Angle =14.83f;
        mc.GetComponent<VehicleCamera>().height = -0.97f;
    }
}
