using UnityEngine;

/// <summary>
/// Gameplay UI: which form the player drives, whether play has begun, and the on-screen controls.
/// </summary>
public class GamePlayUIController : MonoBehaviour
{
	public static bool isPlaneSelected;

	/// <summary>
	/// Set once the gameplay UI starts; GamePlayController counts the elapsed time while it is set.
	/// </summary>
	public static bool isStart;

	public GameObject roboControls;

	public GameObject planeControls;

	private void Start()
	{
		isStart = true;
	}

	public void HideControls()
	{
		roboControls.SetActive(false);
		planeControls.SetActive(false);
	}
}
