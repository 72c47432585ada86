/*
 * Turns the object each frame to match the main camera's rotation, so it lines up with the view
 * plane rather than pointing at the camera.
 */
using UnityEngine;

public class CameraFacingBillBoard : MonoBehaviour
{
	public Camera main_Camera;

	private void Start()
	{
		main_Camera = GameObject.FindWithTag("MainCamera").transform.GetComponent<Camera>();
	}

	private void Update()
	{
		Quaternion camRotation = main_Camera.transform.rotation;
		transform.LookAt(transform.position + camRotation * Vector3.forward, camRotation * Vector3.up);
	}
}
