/*
 * Level picker that keeps progress in PlayerPrefs. On enable it reads "UnlockedLevel", seeding 1
 * on first run, and hides the lock overlay on that many buttons. LoadLevel and selectlevel store
 * the choice under "Level". If the level is unlocked, nextButtonFunction shows loading and loads
 * scene "Level"+n two seconds later; otherwise it shows lockDialog. BackButton switches back to
 * the main menu objects after half a second.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class Levelselection : MonoBehaviour
{

    public Button[] levelButton;
    public GameObject loadingBG1;
    public GameObject loadingBG2;
    public GameObject loadingtxt;
    RaycastHit hit;
    Ray myRay;
    private int unlockLevelNum;

    public int levelNum = 1;

    public GameObject lockDialog;

    public GameObject levelSelectionPanel;
    public GameObject mainMenuScript;
    public GameObject mainMenuPanel;
    public GameObject levelSelectionScript;

    void OnEnable()
    {
        // GetInt returns 0 for a missing key, so 0 means progress has never been saved.
        if (PlayerPrefs.GetInt("UnlockedLevel") == 0)
        {
            PlayerPrefs.SetInt("UnlockedLevel", 1);
            PlayerPrefs.SetString("1", "40");

            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        else
        {
            unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        }
        // Each enable starts the selection back at level 1.
        levelNum = 1;

        unlockLevels(unlockLevelNum);
    }


    public void nextButtonFunction()
    {

        // A level is open when its number is at most unlockLevelNum; with 3 unlocked, levels 1 to
        // 3 load and level 4 shows the dialog.
        if (unlockLevelNum >= levelNum)
        {
            loadingBG2.SetActive(true);
            loadingtxt.SetActive(true);

            StartCoroutine(Wait());

        }
        else
        {
            lockDialog.SetActive(true);
        }
    }

    IEnumerator Wait()
    {
        yield return new WaitForSeconds(2f);
        // Builds the scene name by concatenation, so levelNum 2 loads "Level2", which must be in
        // the build's scene list.
        SceneManager.LoadSceneAsync("Level" + levelNum);
    }



    void unlockLevels(int num)
    {
        // Bounded by both counts, so an unlock count larger than the button list stays in range;
        // button a stands for level a+1 and child 0 is its lock overlay.
        for (int a = 0; a < num && a < levelButton.Length; a++)
        {
            levelButton[a].transform.GetChild(0).gameObject.SetActive(false);
        }
    }
    public void selectlevel()
    {
        PlayerPrefs.SetInt("Level", levelNum);
        if (unlockLevelNum >= levelNum)
        {
            lockDialog.SetActive(false);
        }
        else
        {
            Debug.Log(levelNum);
            lockDialog.SetActive(true);
        }
        nextButtonFunction();
    }

    public void LoadLevel(string levelName)
    {
        // int.Parse throws a FormatException unless the button passes a bare number such as "3".
        levelNum = int.Parse(levelName);
        Debug.Log(levelNum);
        PlayerPrefs.SetInt("Level", levelNum);
        if (unlockLevelNum >= levelNum)
        {
            loadingBG2.SetActive(true);
            loadingtxt.SetActive(true);
            lockDialog.SetActive(false);
        }
        else
        {
            lockDialog.SetActive(true);
            loadingBG2.SetActive(false);
            loadingtxt.SetActive(false);


        }
        // Repeats the unlock check and either starts the load or shows the dialog again.
        nextButtonFunction();
    }



    public void OkButtonClick()
    {
        lockDialog.SetActive(false);
    }


    public void BackButton()
    {
        loadingBG1.SetActive(true);
        loadingtxt.SetActive(true);
        loadingBG2.SetActive(false);
        // Started by name, so it can also be stopped by name.
        StartCoroutine("WaitforBack");
    }

    IEnumerator WaitforBack()
    {
        yield return new WaitForSeconds(0.5f);
        mainMenuScript.SetActive(true);
        mainMenuPanel.SetActive(true);
        levelSelectionScript.SetActive(false);
        levelSelectionPanel.SetActive(false);
        loadingtxt.SetActive(false);
        StopCoroutine(WaitforBack());
    }
    public void unlocklevelbutton()
    {
        // Adds one with no upper limit; unlockLevels keeps the loop within the button count.
        PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
        PlayerPrefs.SetInt("unlockleveladd", 1);
        unlockLevelNum = PlayerPrefs.GetInt("UnlockedLevel");
        unlockLevels(unlockLevelNum);

    }



}
