/*
 * Runs the pre-level briefing scene. Awake picks the skybox, directional light and ambient color
 * from the stored level number. Start waits about a second, then Starter builds the level's goal
 * text and hands it to StartMissionMessage. MissionCoroutine and missionOne type that text one
 * character per tick, and they share charIndex and isMissionTyping. OnButtonOK stops the typing,
 * starts the fade that Update animates from isFade, and loads the gameplay scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AnimSceneController : MonoBehaviour
{
	[Serializable]
	public class AmbientColors
	{
		public ColorDay colorDay;

		public ColorNight colorNight;

		[Serializable]
		public class ColorDay
		{
			public float r1;

			public float b1;

			public float g1;

			public float a1;
		}

		[Serializable]
		public class ColorNight
		{
			public float r2;

			public float b2;

			public float g2;

			public float a2;
		}
	}

	public AmbientColors ambientColors;

	public GameObject directionalLight1;

	public GameObject directionalLight2;

	public GameObject directionalLightNight;

	public Material daySky1;

	public Material daySky2;

	public Material nightSky;

	public GameObject mainCamera;

	public Transform camRef1;

	public Transform camRef2;

	public Transform camRef3;

	public GameObject missionPanel;

	public GameObject fadePanel;

	public GameObject loadingPanel;

	public Text missionText;

	public string mission1;

	public AudioClip clip;

	public AudioClip btnPress;

	/// <summary>
	/// Becomes true once missionOne has shown every character, which ends the MissionCoroutine
	/// chain.
	/// </summary>
	public bool isMissionTyping;

	public bool isFade;

	private int lvlNo;

	/// <summary>
	/// Index of the next character of mission1 to append.
	/// </summary>
	private int charIndex;

	private void Awake()
	{
		PlayerPrefs.SetInt("Mode", 0);
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		if (PlayerPrefs.GetInt("Mode") == 1)
		{
			directionalLightNight.gameObject.SetActive(false);
			RenderSettings.skybox = nightSky;
			AmbientColors.ColorNight night = ambientColors.colorNight;
			RenderSettings.ambientLight = new Color(night.r2, night.g2, night.b2, night.a2);
		}
		else if (PlayerPrefs.GetInt("Mode") == 0)
		{
			// Levels 3, 4, 7 and 8 use the first light and daySky1; any other level, such as 5,
			// gets the second light and daySky2.
			bool firstDay = lvlNo == 3 || lvlNo == 4 || lvlNo == 7 || lvlNo == 8;
			directionalLight1.gameObject.SetActive(firstDay);
			directionalLight2.gameObject.SetActive(!firstDay);
			RenderSettings.skybox = firstDay ? daySky1 : daySky2;
			Debug.Log((firstDay ? "Day1 :" : "Day2 :") + lvlNo);
			// The fields go into Color by name in r, g, b, a order, not in their declared r, b, g
			// order.
			AmbientColors.ColorDay day = ambientColors.colorDay;
			RenderSettings.ambientLight = new Color(day.r1, day.g1, day.b1, day.a1);
		}
		mainCamera.transform.GetComponent<SmoothFollow>().SetTarget(camRef1);
	}

	private void Start()
	{
		customAds.instance.showCustomIconAds(true);
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		Time.timeScale = 1f;
		StartCoroutine(WaitStarter());
	}

	private IEnumerator WaitStarter()
	{
		// With the 0.3 s Invoke after this wait, the briefing panel appears about 1.05 s after
		// Start.
		yield return new WaitForSeconds(0.75f);
		Invoke("Starter", 0.3f);
	}

	public void Starter()
	{
		missionPanel.SetActive(true);
		missionText.gameObject.SetActive(true);
		lvlNo = PlayerPrefs.GetInt("LevelNo");
		string goal;
		switch (lvlNo)
		{
			case 1:
			case 2:
			case 3:
				goal = "Destroy Six enemy robots to win the level.";
				break;
			case 4:
			case 5:
			case 6:
				goal = "Destroy Eight enemy robots to win the level.";
				break;
			case 7:
			case 8:
			case 9:
				goal = "Destroy Nine enemy robots and 2 Enemy Jet to win the level.";
				break;
			case 10:
				goal = "Destroy Nine enemy robots and 3 Enemy Jet to win the level.";
				break;
			// A level outside 1 to 10 returns here, which leaves the panel open with no text
			// typed.
			default:
				return;
		}
		mission1 = "Level " + lvlNo + "\r\n" + goal;
		StartMissionMessage(0.1f, mission1);
	}

	public void StartMissionMessage(float showtime, string str)
	{
		// Stops every coroutine on this component, so an earlier typing chain or a running fade
		// ends before the new message starts.
		StopAllCoroutines();
		isMissionTyping = false;
		StartCoroutine(MissionCoroutine(showtime, str));
	}

	/// <summary>
	/// Each pass waits t seconds, plays the clip, adds one character and starts a fresh copy of
	/// itself, so at t = 0.1 a 50-character message takes about 5 s. The pass after the last
	/// character sets isMissionTyping, and the next copy then does nothing.
	/// </summary>
	private IEnumerator MissionCoroutine(float t, string str)
	{
		if (!isMissionTyping)
		{
			yield return new WaitForSeconds(t);
			GetComponent<AudioSource>().PlayOneShot(clip);
			missionOne(str);
			StartCoroutine(MissionCoroutine(t, str));
		}
	}

	public void missionOne(string st)
	{
		if (charIndex < st.Length)
		{
			// Characters come from mission1 while the bound comes from st, so callers pass
			// mission1 itself; charIndex is never reset, so a second message continues from the old
			// index.
			missionText.text = missionText.text + mission1[charIndex];
			charIndex++;
		}
		else
		{
			isMissionTyping = true;
		}
	}

	public void OnButtonOK()
	{
		GetComponent<AudioSource>().PlayOneShot(btnPress);
		Time.timeScale = 1f;
		// Halts the typing chain; OnFade is called after this, so its coroutine is not stopped.
		StopAllCoroutines();
		missionText.text = string.Empty;
		missionPanel.SetActive(false);
		missionText.gameObject.SetActive(false);
		OnFade();
		loadingPanel.SetActive(true);
		Application.LoadLevel("Game_Play");
	}

	private void Update()
	{
		// Each frame moves the alpha toward opaque while isFade is set and toward clear otherwise.
		// The steps are per frame, so 0.075 goes from clear to full in 14 frames and 0.05 clears
		// it in 20.
		Image fadeImage = fadePanel.transform.GetComponent<Image>();
		if (isFade)
		{
			// Color alpha runs from 0 to 1, so it stops growing once the panel is opaque.
			if (fadeImage.color.a < 1f)
			{
				fadeImage.color = fadeImage.color + new Color(0f, 0f, 0f, 0.075f);
			}
		}
		else if (fadeImage.color.a > 0f)
		{
			fadeImage.color = fadeImage.color - new Color(0f, 0f, 0f, 0.05f);
		}
	}

	public void OnFade()
	{
		StartCoroutine(StartFade());
	}

	/// <summary>
	/// The panel fades in for 0.55 s, then Update fades it out for 0.9 s, and then the panel is
	/// hidden.
	/// </summary>
	private IEnumerator StartFade()
	{
		fadePanel.gameObject.SetActive(true);
		isFade = true;
		yield return new WaitForSeconds(0.55f);
		isFade = false;
		yield return new WaitForSeconds(0.9f);
		fadePanel.gameObject.SetActive(false);
	}
}
