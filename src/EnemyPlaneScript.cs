using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class EnemyPlaneScript : MonoBehaviour
{
	public static int enemyPlanesDestroyed;

	public Image planeBar;

	private hoMove hm;

	private bool isCheck;

	private MapMarker mp;

	public static int EnemyJetDestroyedAch;

	private void Start()
	{
		hm = GetComponent<hoMove>();
		mp = GetComponent<MapMarker>();
	}

	private void Update()
	{
		// isCheck makes the kill count run once, even though the bar stays at or below zero
		// afterwards.
		if (planeBar.fillAmount <= 0f && !isCheck)
		{
			isCheck = true;
			hm.Stop();
			transform.GetChild(0).gameObject.SetActive(true);
			transform.GetComponent<AudioSource>().enabled = false;
			// Counted the moment the bar empties; the second, achievement counter is only raised
			// when the jet is hidden 6 seconds later.
			enemyPlanesDestroyed++;
			StartCoroutine(Wait());
		}
	}

	private IEnumerator Wait()
	{
		yield return new WaitForSeconds(6f);
		mp.isActive = false;
		gameObject.SetActive(false);
		EnemyJetDestroyedAch++;
		// As for a robot, the win is checked once the jet is hidden, so a level whose last kill is a jet can be won.
		GameObject.FindGameObjectWithTag("GameController").GetComponent<GamePlayController>().CheckWin();
	}

	private void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Bullet")
		{
			// Three bullet hits empty a full bar: 1 - 3 * 0.4 is below 0.
			planeBar.fillAmount -= 0.4f;
		}
	}
}
