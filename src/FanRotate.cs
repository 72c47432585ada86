/*
 * Spins the object on each ticked axis by Speed degrees per frame, so the spin rate follows the
 * frame rate.
 */
using UnityEngine;

public class FanRotate : MonoBehaviour
{
	public bool X;

	public bool Y;

	public bool Z;

	public float Speed;

	private void Update()
	{
		if (X)
		{
			transform.Rotate(Speed, 0f, 0f);
		}
		if (Y)
		{
			transform.Rotate(0f, Speed, 0f);
		}
		if (Z)
		{
			transform.Rotate(0f, 0f, Speed);
		}
	}
}
