using UnityEngine;
using System;

/// <summary>
/// Camera that follows behind a target with damped yaw and height.
/// </summary>
[AddComponentMenu("Camera-Control/Smooth Follow")]
public class SmoothFollow : MonoBehaviour
{

    public Transform target;
    public float distance = 10.0f;
    public float height = 5.0f;
    public float heightDamping = 2.0f;
    public float rotationDamping = 3.0f;

    // Use this for initialization
    void Start()
    {
        Invoke("SetTarget", .5f);
    }

    public void SetTarget(Transform tar)
    {
        target = tar;
    }

    void LateUpdate()
    {
        // Early out if we don't have a target
        if (!target)
            return;

        // Calculate the current rotation angles
        float wantedRotationAngle = target.eulerAngles.y;
        // The desired camera height is this offset above the target.
        float wantedHeight = target.position.y + height;

        // Damping moves a fraction rotationDamping * deltaTime of the remaining gap each frame; 3
        // at 60 fps closes 5% per frame.
        float currentRotationAngle = transform.eulerAngles.y;
        float currentHeight = transform.position.y;

        // Damp the rotation around the y-axis
        currentRotationAngle = Mathf.LerpAngle(currentRotationAngle, wantedRotationAngle, rotationDamping * Time.deltaTime);

        // Damp the height
        currentHeight = Mathf.Lerp(currentHeight, wantedHeight, heightDamping * Time.deltaTime);

        // Convert the angle into a rotation
        Quaternion currentRotation = Quaternion.Euler(0, currentRotationAngle, 0);

        // Set the position of the camera on the x-z plane to:
        // distance meters behind the target
        transform.position = target.position;
        // Position starts from the target rather than the camera, so the horizontal distance is
        // exact and only yaw and height lag behind.
        transform.position -= currentRotation * Vector3.forward * distance;

        // Set the height of the camera
        transform.position = new Vector3(transform.position.x, currentHeight, transform.position.z);

        // Always look at the target
        transform.LookAt(target);
    }
}
