/*
 * Drives an enemy robot. While within 100 units of the player robot, it aims at the helicopter if
 * that is active and otherwise at the player robot, pauses its path and fires every second. Its
 * death raises the static counters that GamePlayController reads. Three seconds later the robot is
 * hidden and a win check is requested.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyRobotScript : MonoBehaviour
{
	public Image roboHealthbar;

	private bool isCar;

	private bool isRobot;

	public GameObject Robobullet;

	public GameObject RoboFlash;

	public Transform RobobulletSpawn;

	public GameObject PlayerRobot;

	public GameObject Helicopter;

	public Transform target;

	public static int RoboDead;

	public float speed;

	public MapMarker mp;

	private hoMove hm;

	private Animator anim;

	private bool isDead;

	/// <summary>
	/// Starts at the maximum, so no shooting happens until isRobot is set and a real distance is
	/// measured.
	/// </summary>
	private float dist = float.MaxValue;

	private float shootTime = 1f;

	public static int RoboDeadAchivement;

	public GameObject gpc;

	private void Start()
	{
		mp = GetComponent<MapMarker>();
		hm = GetComponent<hoMove>();
		anim = GetComponent<Animator>();
		gpc = GameObject.FindGameObjectWithTag("GameController");
		if (isRobot)
		{
			transform.LookAt(PlayerRobot.transform);
		}
	}

	private void Update()
	{
		if (isRobot)
		{
			// The distance is always to the player robot, even when the helicopter is the target.
			dist = Vector3.Distance(PlayerRobot.transform.position, transform.position);
			if (Helicopter.activeSelf)
			{
				target = Helicopter.transform;
			}
			else if (PlayerRobot.activeSelf)
			{
				target = PlayerRobot.transform;
			}
		}
		// Each bullet takes 0.35, so the bar goes 1 → 0.65 → 0.3 → empty on the third hit.
		if (roboHealthbar.fillAmount <= 0f && !isDead)
		{
			isDead = true;
			hm.Stop();
			anim.Play("death");
			transform.GetChild(0).gameObject.SetActive(true);
			speed = 0f;
			mp.isActive = false;
			RoboDead++;
			RoboDeadAchivement++;
			StartCoroutine(Wait());
		}
		// The flash that ShootPlayer switches on shows for that frame and is switched off the next.
		RoboFlash.SetActive(false);
		if (dist <= 100f)
		{
			Vector3 levelTarget = new Vector3(target.position.x, transform.position.y, target.position.z);
			transform.LookAt(levelTarget);
			shootTime -= Time.deltaTime;
			hm.Pause();
			transform.LookAt(target);
			if (shootTime <= 0f)
			{
				ShootPlayer();
			}
		}
		else
		{
			hm.Resume();
		}
		// isRobot is set only here, so aiming starts on the frame after the player robot is first
		// seen active.
		if (PlayerRobot.activeSelf)
		{
			isRobot = true;
			isCar = false;
		}
	}

	private void ShootPlayer()
	{
		if (isDead)
		{
			return;
		}
		transform.LookAt(target);
		anim.Play("shoot");
		GameObject bullet = Instantiate(Robobullet, RobobulletSpawn.position, RobobulletSpawn.rotation);
		bullet.GetComponent<Rigidbody>().velocity = bullet.transform.forward * speed;
		RoboFlash.SetActive(true);
		hm.Pause();
		// Restarts the one-second countdown that Update runs.
		shootTime = 1f;
		Debug.Log("IN SHOOT PALYER");
	}

	private void OnCollisionEnter(Collision col)
	{
		if (col.gameObject.tag == "Bullet")
		{
			roboHealthbar.fillAmount -= 0.35f;
		}
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(3f);
		gameObject.SetActive(false);
		gpc.GetComponent<GamePlayController>().CheckWin();
	}
}
