/*
 * A bullet removes itself after 3 s or on its first collision. Hitting Traffic first stops that
 * vehicle's path movement and switches on its first child.
 */
using UnityEngine;

public class DestroyBullet : MonoBehaviour
{
	private void Start()
	{
		Destroy(gameObject, 3f);
	}

	private void OnCollisionEnter(Collision col)
	{
		if (col.collider.tag == "Traffic")
		{
			hoMove traffic = col.gameObject.GetComponent<hoMove>();
			traffic.StopAllCoroutines();
			traffic.Pause();
			col.gameObject.GetComponent<TrafficCollision>().enabled = false;
			col.gameObject.transform.GetChild(0).gameObject.SetActive(true);
		}
		Destroy(gameObject);
	}
}
