/*
 * Drives the level selection screen. Awake clamps the saved LevelOpen value to the range 1 to 10.
 * Update re-reads it every frame to enable that many level buttons and the first missionOpen
 * mission buttons, while two coroutines blink the first child image of each unlocked button.
 * Choosing a mission hides the scroll and button groups and shows that mission's panel. Choosing a
 * level saves it as LevelNo, shows the loading object and loads the objective scene. The chosen
 * mission and level live in static fields, so onBtnSelect and OnLevelSelect act on the last values
 * set.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class LevelSelection : MonoBehaviour {
    public GameObject loading,bg;
    public GameObject backBtn;
    public GameObject showNextBtn,showPrevBtn,scroll;
    public GameObject buttons;
    public GameObject[] missionPanels;
    public GameObject[] missionBtnContent;
    public GameObject[] levelBtn;
    bool isBlink;
    bool isBlinkLvl;
    public int levelOpen ;
    public int missionOpen;
    public AudioClip bsound;
    static int btnMission;
    static int lvlNoS;
    void Awake()
    {
        // A missing key reads as 0, so a first run starts with one level open. Any saved value of
        // 11 or more is cut to 10.
        if (PlayerPrefs.GetInt("LevelOpen") <= 0)
        {
            PlayerPrefs.SetInt("LevelOpen", 1);  
        }
        if (PlayerPrefs.GetInt("LevelOpen") >= 11)
        {
            PlayerPrefs.SetInt("LevelOpen", 10);
        }
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
        Debug.Log("lvlopen:"+PlayerPrefs.GetInt("LevelOpen"));
    }
    // Use this for initialization
    void Start () {
        adsController.instance.showInterstitial();
        customAds.instance.showCustomIconAds(false);
        Debug.Log(PlayerPrefs.GetInt("LevelOpen")+":ok "+PlayerPrefs.GetInt("LevelNo"));
        isBlink = false;
    }
	
	// Update is called once per frame
	void Update () {
        // Re-reading every frame picks up any change to LevelOpen made while this screen is open.
        levelOpen = PlayerPrefs.GetInt("LevelOpen");
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                Application.LoadLevel("Main_Menu");
            }
        }
        // missionOpen comes from the inspector and must not exceed missionBtnContent.Length, or
        // indexing throws. The same holds for levelOpen and levelBtn below.
        for (int i = 0; i < missionOpen; i++)
        {
            missionBtnContent[i].transform.GetComponent<Button>().interactable = true;
            
        }
        for (int i = 0; i < levelOpen; i++)
        {
          
            levelBtn[i].SetActive(true);
            levelBtn[i].transform.GetComponent<Button>().interactable = true;
           
        }
        // Each flag stays true until its coroutine ends, so Update runs at most one of each blink
        // at a time. One blink lasts one second: half hidden, half shown.
        if (!isBlink)
        {
            isBlink = true;
            StartCoroutine(RingBlink());
            
        }
        if (!isBlinkLvl)
        {
            isBlinkLvl = true;
            StartCoroutine(RingBlinkLevel());

        }
    }
    public void OnBtnBack()
    {
        GetComponent<AudioSource>().PlayOneShot(bsound);
        Application.LoadLevel("Main_Menu");
        
    }
    IEnumerator RingBlink()
    {
        for (int i = 0; i < missionOpen; i++)
        {
            missionBtnContent[i].transform.GetChild(0).transform.GetComponent<Image>().enabled = false;
        }
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < missionOpen; i++)
        {
            missionBtnContent[i].transform.GetChild(0).transform.GetComponent<Image>().enabled = true;
        }
        yield return new WaitForSeconds(0.5f);
        isBlink = false;
    }
    IEnumerator RingBlinkLevel()
    {
        for (int i = 0; i < levelOpen; i++)
        {
            levelBtn[i].transform.GetChild(0).transform.GetComponent<Image>().enabled = false;
        }
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < levelOpen; i++)
        {
            levelBtn[i].transform.GetChild(0).transform.GetComponent<Image>().enabled = true;
        }
        yield return new WaitForSeconds(0.5f);
        isBlinkLvl = false;
    }
    public void OnBtnBackLevels()
    {
        GetComponent<AudioSource>().PlayOneShot(bsound);
        for (int i = 0; i < missionPanels.Length; i++)
        {
            missionPanels[i].SetActive(false);
        }
        scroll.SetActive(true);
        buttons.SetActive(true);
    }
    public void onBtnMission(int missionNo)
    {
        btnMission = missionNo;
       
        // missionNo is 1-based, so mission 1 uses index 0 of missionBtnContent and missionPanels.
        missionBtnContent[missionNo - 1].transform.GetComponent<Button>().image.CrossFadeAlpha(0.1f, 0.5f, false);
        GetComponent<AudioSource>().PlayOneShot(bsound);
        // All panels are hidden first so that only the selected one is visible once onBtnSelect
        // runs.
        for (int i = 0; i < missionPanels.Length; i++)
        {
            missionPanels[i].SetActive(false);
        }
        onBtnSelect();
        
    }
    public void onBtnSelect()
    {
        
        // Reads the static btnMission, so calling this directly reopens the last mission chosen.
        missionPanels[btnMission-1].SetActive(true);
        scroll.SetActive(false);
        buttons.SetActive(false);
        for (int j = 0; j < missionPanels[btnMission - 1].transform.childCount; j++)
        {
        }
        // Activates the selected panel's last child; with five children, that is child index 4.
        missionPanels[btnMission - 1].transform.GetChild(missionPanels[btnMission - 1].transform.childCount-1).gameObject.SetActive(true);
    }
    public void OnBtnLevel(int lvlNo)
    {
        GetComponent<AudioSource>().PlayOneShot(bsound);
        // The level number is kept statically so OnLevelSelect can read it without a parameter.
        lvlNoS = lvlNo;
        OnLevelSelect();
       
    }
    public void OnLevelSelect()
    {
        
        OnLoading();
        // LevelNo is written before the scene load, so the stored value is already current when
        // Objective_Scene starts.
        PlayerPrefs.SetInt("LevelNo",lvlNoS);
        Application.LoadLevel("Objective_Scene");
    }
  

    /// <summary>
    /// Shows the loading object and hides the background while the next scene loads.
    /// </summary>
    public void OnLoading()
    {
        this.loading.gameObject.SetActive(true);
        bg.gameObject.SetActive(false);
    }
   
    
   
   
}
