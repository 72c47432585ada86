// Stand-ins for the outside scripts that the game bought in and no registry serves: the path walker
// hoMove, the follow camera VehicleCamera and the minimap's MapMarker and MapCanvasController. Each
// does the work its callers expect, with the members they call and the fields a scene sets.
using UnityEngine;

/// <summary>Walks its object along its waypoints at its speed, facing the way it goes, and starts over after the last.</summary>
public class hoMove : MonoBehaviour
{
    public Transform[] waypoints;
    public float speed = 5;
    int next;
    bool paused, stopped;

    void Update()
    {
        if (paused || stopped || waypoints.Length == 0) return;
        Vector3 to = waypoints[next].position;
        transform.LookAt(to);
        transform.position = Vector3.MoveTowards(transform.position, to, speed * Time.deltaTime);
        if (Vector3.Distance(transform.position, to) < 0.01f) next = (next + 1) % waypoints.Length;
    }

    public void Pause() => paused = true;
    public void Resume() => paused = false;

    /// <summary>Ends the walk for good; Resume does not restart it.</summary>
    public void Stop() => stopped = true;
}

/// <summary>Puts its camera distance behind and height above the target, looking the target's way tilted down by Angle degrees.</summary>
public class VehicleCamera : MonoBehaviour
{
    public Transform target;
    public float distance = 10, height = 2, Angle = 15;

    void LateUpdate()
    {
        if (!target) return;
        float yaw = target.eulerAngles.y;
        transform.position = target.position - Quaternion.Euler(0, yaw, 0) * Vector3.forward * distance + Vector3.up * height;
        transform.rotation = Quaternion.Euler(Angle, yaw, 0);
    }
}

/// <summary>An object's mark on the minimap.</summary>
public class MapMarker : MonoBehaviour
{
    public bool isActive = true;
}

/// <summary>The minimap, which follows the plane or the robot.</summary>
public class MapCanvasController : MonoBehaviour
{
    public Transform plane, robot, target;

    public void ChangeTarget(bool toPlane) => target = toPlane ? plane : robot;
}
