/*
 * Runs the main menu. Awake shows the loading screen, stores a static instance and stops the
 * screen from sleeping. Start sets normal time. Update opens the exit dialog on Escape. The button
 * handlers open store or social pages, quit, or close the dialog. Play hides the five menu
 * buttons, shows loading for three seconds, then switches to the level-selection objects and shows
 * the buttons again.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class MainMenu : MonoBehaviour
{
    public GameObject Loading;
    public GameObject levelselection, MainMenupanel, levelselectioncript, mainmenuscript, exitdialoge,loadingtxt;
    public GameObject[] MMButtons;
    int i = 0;
    public static MainMenu instance;
    private void Awake()
    {
        // Shown as soon as the menu wakes; in this class only Wait hides it.
        Loading.SetActive(true);
        instance = this;
        // Keeps the device screen on while the game runs.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

    }

    void OnEnable()
    {

        int showPrompt = PlayerPrefs.GetInt("ShowRateDialog", 1);
        int alreadyRated = PlayerPrefs.GetInt("AlreadyRated"); 
    }


    void Start()
    {
        // Time.timeScale persists across scene loads, so this puts game speed back to normal if an
        // earlier scene changed it.
        Time.timeScale = 1;

    }

    void Update()
    {
        // On Android the back button also reports as Escape; GetKey stays true while the key is
        // held, and activating the dialog again has no further effect.
        if (Input.GetKey(KeyCode.Escape))
        {
            exitdialoge.SetActive(true);
        }
    }

    /// <summary>
    /// Application.OpenURL hands the address to the operating system, which opens the browser or
    /// store app.
    /// </summary>
    public void RateUsButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_APP_ID");
    }


    public void MoreAppsButton()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=YOUR_DEVELOPER_ID");
    }


    public void ExitDialogYesButton()
    {
        Application.Quit();
    }

    public void ExitDialogNoButton()
    {
        exitdialoge.SetActive(false);
    }

    public void Play()
    {
        // MMButtons needs at least five entries; they stay hidden while loading shows, and Wait
        // brings them back.
        MMButtons[0].SetActive(false);
        MMButtons[1].SetActive(false);
        MMButtons[2].SetActive(false);
        MMButtons[3].SetActive(false);
        MMButtons[4].SetActive(false);
        loadingtxt.SetActive(true);
        Loading.SetActive(true);
        StartCoroutine(Wait());
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(3f);
        // Swaps the active menus: the level-selection panel and its script object turn on, and the
        // main menu objects turn off.
        levelselection.SetActive(true);
        levelselectioncript.SetActive(true);
        mainmenuscript.SetActive(false);
        MainMenupanel.SetActive(false);
        Loading.SetActive(false);
        loadingtxt.SetActive(false);

        // Restored so the buttons are visible the next time the main menu panel is shown.
        MMButtons[0].SetActive(true);
        MMButtons[1].SetActive(true);
        MMButtons[2].SetActive(true);
        MMButtons[3].SetActive(true);
        MMButtons[4].SetActive(true);
        StopCoroutine("wait");
    }

    public void inhouse()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=YOUR_INHOUSE_APP_ID&hl=en");
    }
    public void facebook()
    {
        Application.OpenURL("https://www.facebook.com/ExampleStudioPage/");
    }
}
