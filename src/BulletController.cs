/*
 * Fires the player robot's shot. RoboFireDown plays the sound and animation, launches a bullet and
 * hides the fire button, then marks an impact where a ray near the screen center lands. Wait
 * restores the button a second later.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BulletController : MonoBehaviour
{
	public GameObject bulletPrefab;

	public Transform bulletSpawn;

	public Transform RobobulletSpawn;

	public GameObject PlayerRobot;

	public GameObject impactEffect;

	private AudioSource mainCamAudio;

	public AudioClip GSound;

	public float speed = 50f;

	public GameObject RoboFireBtn;

	private bool isFire;

	/// <summary>
	/// Static so other scripts can read it; it stays true from a shot until Wait ends.
	/// </summary>
	public static bool isFireAnim = false;

	private bool isMuzzle = true;

	private void Start()
	{
		mainCamAudio = GameObject.FindWithTag("MainCamera").transform.GetComponent<AudioSource>();
	}

	public void RoboFireDown()
	{
		// Blocks repeat shots while one is in progress; RoboFireUp can clear it early.
		if (isFire)
		{
			return;
		}
		isFire = true;
		mainCamAudio.PlayOneShot(GSound);
		PlayerRobot.GetComponent<Animator>().Play("Shoot");
		GameObject bullet = Instantiate(bulletPrefab, RobobulletSpawn.position, RobobulletSpawn.rotation);
		bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
		RoboFireBtn.SetActive(false);
		isFireAnim = true;
		Vector3 screenPoint = new Vector3(Screen.width / 2, Screen.height / 2, 0f);
		// Integer Random.Range excludes its max, so the aim jitters from -10 to 9 pixels on each
		// axis.
		screenPoint += new Vector3(UnityEngine.Random.Range(-10, 10), UnityEngine.Random.Range(-10, 10), 0f);
		Ray ray = Camera.main.ScreenPointToRay(screenPoint);
		RaycastHit[] hits = Physics.RaycastAll(ray);
		// RaycastAll gives its hits in no set order, so they are sorted nearest first.
		Array.Sort(hits, (a, b) => a.distance.CompareTo(b.distance));
		if (hits.Length > 0)
		{
			// Subtracting normal * -0.2 places the effect 0.2 units out from the hit surface.
			Instantiate(impactEffect, hits[0].point - hits[0].normal * -0.2f, Quaternion.identity);
		}
		StartCoroutine(Wait());
	}

	public void RoboFireUp()
	{
		isFire = false;
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(1f);
		RoboFireBtn.SetActive(true);
		isFire = false;
		isFireAnim = false;
	}
}
