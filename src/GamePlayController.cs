/*
 * Runs a level. Starter activates the child of levelObjects for the stored level, and playerPos
 * moves the player to that level's spawn. Update counts play time and shows the kill counts.
 * Enemies call CheckWin as they die, and it compares the static kill counters against the level's
 * targets. Win, Failed and Crashed each show a panel and freeze time with timeScale 0; Win and
 * Failed also change the saved cash.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
	public static float distance = 0f;

	public GameObject[] positions;

	public GameObject PlayerRobot;

	private int totalRobots;

	private int totalPlanes;

	public Text remainiingEnemies;

	public Text remainingPlanes;

	private int lvlNo;

	private int unLockedLvl;

	public GameObject allPanels;

	public GameObject levelObjects;

	public GamePlayUIController gpuiScript;

	public AudioClip failSound;

	public AudioClip winSound;

	public AudioSource mainCamAudio;

	public Text pointsText;

	public Text timeText;

	public Text failText;

	public Image starsEarned;

	private int ntime;

	private float myTime;

	private int coin;

	public static int transformToRobo;

	public static int carobotsTransported;

	public static int noOfTimesTruckDestroyed;

	public static float percentHealth;

	public static float percentStars;

	private void Start()
	{
		customAds.instance.showCustomIconAds(false);
		adsController.instance.showHideBanner(false);
		Starter();
		playerPos();
		mainCamAudio = GameObject.FindWithTag("MainCamera").transform.GetComponent<AudioSource>();
	}

	public void Starter()
	{
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		unLockedLvl = PlayerPrefs.GetInt("LevelOpen");
		// A level of 0, as when no level was stored, is saved as 1 and the scene reloads.
		if (lvlNo == 0)
		{
			PlayerPrefs.SetInt("LevelNo", 1);
			Application.LoadLevel(Application.loadedLevel);
			return;
		}
		Debug.Log("L >>" + lvlNo);
		for (int i = 0; i < levelObjects.transform.childCount; i++)
		{
			levelObjects.transform.GetChild(i).gameObject.SetActive(false);
		}
		// Level N enables child N - 1, so level 1 uses the first child.
		levelObjects.transform.GetChild(lvlNo - 1).gameObject.SetActive(true);
		Time.timeScale = 1f;
	}

	private void Update()
	{
		if (GamePlayUIController.isStart)
		{
			myTime += Time.deltaTime;
			ntime = (int)myTime;
		}
		// Targets per level match the briefing text: 6 robots for levels 1-3, 8 for 4-6, 9 robots
		// and 2 jets for 7-9, and 9 robots and 3 jets for level 10.
		if (lvlNo >= 1 && lvlNo <= 3)
		{
			totalRobots = 6;
			totalPlanes = 0;
		}
		else if (lvlNo >= 4 && lvlNo <= 6)
		{
			totalRobots = 8;
			totalPlanes = 0;
		}
		else if (lvlNo >= 7 && lvlNo <= 9)
		{
			totalRobots = 9;
			totalPlanes = 2;
		}
		else if (lvlNo == 10)
		{
			totalRobots = 9;
			totalPlanes = 3;
		}
		// Shows the destroyed count over the total, e.g. "Remaining Robots 4/ 6".
		remainiingEnemies.text = "Remaining Robots " + EnemyRobotScript.RoboDead + "/ " + totalRobots.ToString();
		remainingPlanes.text = "Remaining Enemy Planes " + EnemyPlaneScript.enemyPlanesDestroyed + "/ " + totalPlanes.ToString();
	}

	public void CheckWin()
	{
		int robots = EnemyRobotScript.RoboDead;
		int planes = EnemyPlaneScript.enemyPlanesDestroyed;
		bool won;
		// Levels 1 to 6 also require that no planes were destroyed; any level above 10 never wins.
		if (lvlNo >= 1 && lvlNo <= 3)
		{
			won = robots >= 6 && planes == 0;
		}
		else if (lvlNo >= 4 && lvlNo <= 6)
		{
			won = robots >= 8 && planes == 0;
		}
		else if (lvlNo >= 7 && lvlNo <= 9)
		{
			won = robots >= 9 && planes >= 2;
		}
		else
		{
			won = lvlNo == 10 && robots >= 9 && planes >= 3;
		}
		if (won)
		{
			Win();
			// The counters are static and are reset only here, after a win.
			EnemyRobotScript.RoboDead = 0;
			EnemyPlaneScript.enemyPlanesDestroyed = 0;
		}
	}

	public void playerPos()
	{
		if (lvlNo >= 1 && lvlNo <= 10)
		{
			PlayerRobot.transform.position = positions[lvlNo - 1].transform.position;
		}
	}

	public void Win()
	{
		Debug.Log("in win");
		mainCamAudio.Stop();
		mainCamAudio.PlayOneShot(winSound);
		PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") + 200);
		PlayerPrefs.SetInt("LevelCash", PlayerPrefs.GetInt("LevelCash") + 200);
		// Child 2 of allPanels is the win panel; Failed uses child 1 and Crashed child 5.
		allPanels.transform.GetChild(2).gameObject.SetActive(true);
		pointsText.text = "Points Earned: 200";
		timeText.text = "Time Elapsed: " + ntime.ToString() + " sec";
		gpuiScript.HideControls();
		Time.timeScale = 0f;
		// Unlocks the next level only when the highest unlocked level was just won: LevelOpen 3
		// and a win on level 3 give 4.
		if (lvlNo == unLockedLvl)
		{
			PlayerPrefs.SetInt("LevelOpen", PlayerPrefs.GetInt("LevelOpen") + 1);
		}
		// Exceptions from the ad call are swallowed, so the win state set above stands.
		try
		{
			adsController.instance.showInterstitial();
		}
		catch
		{
		}
	}

	public void CallFail()
	{
		StartCoroutine(WaitFail());
	}

	private IEnumerator WaitFail()
	{
		yield return new WaitForSeconds(1f);
		Failed("Mission Failed");
	}

	public void Failed(string msg)
	{
		// With 500 total cash and 200 level cash, the total drops to 300; at 200 or less, nothing
		// is taken.
		if (PlayerPrefs.GetInt("TotalCash") > 200)
		{
			PlayerPrefs.SetInt("TotalCash", PlayerPrefs.GetInt("TotalCash") - PlayerPrefs.GetInt("LevelCash"));
		}
		Debug.Log("in Fail");
		mainCamAudio.Stop();
		mainCamAudio.PlayOneShot(failSound);
		failText.text = msg;
		allPanels.transform.GetChild(1).gameObject.SetActive(true);
		gpuiScript.HideControls();
		adsController.instance.showInterstitial();
		Time.timeScale = 0f;
	}

	public void Crashed()
	{
		Debug.Log("in Crash");
		mainCamAudio.Stop();
		mainCamAudio.PlayOneShot(failSound);
		allPanels.transform.GetChild(5).gameObject.SetActive(true);
		gpuiScript.HideControls();
		adsController.instance.showInterstitial();
		Time.timeScale = 0f;
	}
}
