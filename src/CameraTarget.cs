/*
 * Every 5 s, starting 5 s in, the follow camera switches to a random one of the first two targets.
 */
using System;
using UnityEngine;

public class CameraTarget : MonoBehaviour
{
	public GameObject[] targets;

	public GameObject mc;

	private int i;

	private void Start()
	{
		mc = GameObject.FindGameObjectWithTag("MainCamera");
		InvokeRepeating("RandomTargets", 5f, 5f);
	}

	public void RandomTargets()
	{
		i = UnityEngine.Random.Range(0, 2);
		mc.GetComponent<SmoothFollow>().target = targets[i].transform;
	}
}
