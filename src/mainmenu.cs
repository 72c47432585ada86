/*
 * Runs the main menu. Awake initialises the ad controller, Start shows banner and icon ads, and
 * Start adds an interstitial when isBackToMainMenu is set. Update shows the saved TotalCash every
 * frame and opens the exit panel on Escape, also closing the help panel. Buttons play a click
 * sound and then load level selection, open an external link, start a mail draft, or manage the
 * exit and help panels.
 */
using UnityEngine;
using UnityEngine.UI;
public class mainmenu : MonoBehaviour {
    public static string EMAIL_SUBJECT = "Helicopter Robo Transformation";
    public static string PACKAGE_NAME = "YOUR_PACKAGE_NAME";
    public static string EMAIL_VERSION = "1.0";
    public static string EMAIL_ID = "feedback@mail.example";
    public Text coinText;
    public AudioClip btnPressed;
    public GameObject exitPanel;
    AndroidJavaClass exitClass;
    AndroidJavaObject exitClassObject;
    
   
    public static string body = string.Empty;
    public static  bool isBackToMainMenu;
    /// <summary>
    /// Awake runs before Start, so the ad controller is initialised before Start asks it for a
    /// banner.
    /// </summary>
    void Awake() {
        adsController.instance.init();
     
    }
    void Start () {
        adsController.instance.showHideBanner(true);
        customAds.instance.showCustomIconAds(true);
        if (isBackToMainMenu)
        {
            adsController.instance.showInterstitial();
        }


    }
	// Update is called once per frame
	void Update () {
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Debug.Log("ecs");
            adsController.instance.showInterstitial();
            customAds.instance.showCustomIconAds(false);
            adsController.instance.showHideBanner(false);
            Debug.Log("ecs");
            exitPanel.gameObject.SetActive(true);
            // Escape reads HelpPanel, so it must be assigned even if help is never opened.
            if(HelpPanel.activeSelf == true)
            {
                HelpPanel.SetActive(false);
            }
        }
        // A missing key reads as 0, so the coin text shows 0 on a first run.
        coinText.text = "" + PlayerPrefs.GetInt("TotalCash");
        Debug.Log("TotalCash   " + PlayerPrefs.GetInt("TotalCash"));
    }
    
    public void OnBtnPlay()
    {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        // The flag is static and outlives the scene load, so every later return to this menu shows
        // an interstitial in Start.
        isBackToMainMenu = true;
        Application.LoadLevel("Level_Selection");

    }
   
    public void OnBtnMoreApps()
    {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Renrorex");

    }
	
    public void OnBtnFeedBack()
    {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        // Only the subject is URI-escaped. The body is appended as is and starts empty.
        Application.OpenURL("mailto:" + EMAIL_ID + "?subject=" + System.Uri.EscapeDataString(EMAIL_SUBJECT) + "&body=" + body);

    }
    public void OnBtnExitApp()
    {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        exitPanel.gameObject.SetActive(true);
    }
    public void OnBtnYes()
    {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        // Quitting depends on customAds.instance.exit; when it is false, Yes only plays the click
        // sound.
        if (customAds.instance.exit == true)
        {
            Application.Quit();
        }
    }
    public void OnBtnNo()
    {
        GetComponent<AudioSource>().PlayOneShot(btnPressed);
        // Closing the exit panel brings back the icon ads that Escape hid.
        exitPanel.gameObject.SetActive(false);
		customAds.instance.showCustomIconAds(true);
    }
    public GameObject HelpPanel;
    // Help Panel Button Inputs
    public void OnHelp()
    {
        HelpPanel.SetActive(true);
    }

    public void OnHelpBack()
    {
        HelpPanel.SetActive(false);
    }


}
