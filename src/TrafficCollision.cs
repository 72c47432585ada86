using UnityEngine;

/// <summary>
/// On a traffic vehicle: while enabled, running into the player's robot or plane ends the level as a
/// crash. A shot vehicle has it disabled.
/// </summary>
public class TrafficCollision : MonoBehaviour
{
	private void OnCollisionEnter(Collision col)
	{
		// Collisions reach disabled scripts too, so the check is made here.
		if (enabled && (col.gameObject.tag == "PlayerRobot" || col.gameObject.tag == "PlayerPlane"))
		{
			GameObject.FindGameObjectWithTag("GameController").GetComponent<GamePlayController>().Crashed();
		}
	}
}
