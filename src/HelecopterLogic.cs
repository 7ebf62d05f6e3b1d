/*
 * Plays a timed intro when something enters its trigger, then gives control to the player. Start
 * hides the main camera and the controls. The first entry sets the static isactive flag and starts
 * wait(). Each coroutine then waits, changes the visible objects and starts the next: fades swap,
 * the helicopter audio is disabled, camerashow shows text1 to text4 in turn, and the last step
 * brings back maincam and controols. The waits add up to 3+3+2+5+4+3+4 = 24 seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class HelecopterLogic : MonoBehaviour
{

    public GameObject maincam, helecam, fadeinimage, fadeoutimage, camerashow;
    /// <summary>
    /// Static, so every instance shares it and it keeps its value across scene loads.
    /// </summary>
    public static bool isactive = false;

    public GameObject controols;

    public GameObject hele;

    public GameObject text1;
    public GameObject text2;
    public GameObject text3;
    public GameObject text4;


    void Start ()
    {
        // Reset here because the static value outlives a scene reload; without this a replayed
        // level would never start the intro.
        isactive = false;
        maincam.SetActive(false);
        controols.SetActive(false);
    }
	
	void Update ()
    {

    }

    /// <summary>
    /// Any collider starts the sequence once per level; later entries start no second chain.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        Debug.Log("Entered");
        if (isactive) return;
        isactive = true;
        StartCoroutine(wait());
    }

    IEnumerator wait()
    {
        yield return new WaitForSeconds(3f);
        fadeinimage.SetActive(true);
        helecam.SetActive(false);
        StartCoroutine(wait1());
    }

    IEnumerator wait1()
    {
        yield return new WaitForSeconds(3f);
        fadeinimage.SetActive(false);
        fadeoutimage.SetActive(true);
        StartCoroutine(wait2());
    }

    IEnumerator wait2()
    {
        yield return new WaitForSeconds(2f);
        fadeoutimage.SetActive(false);
        // Needs an AudioSource on hele; if there is none, GetComponent returns null and this line
        // throws, ending the chain before the texts appear.
        hele.GetComponent<AudioSource>().enabled = false;
        camerashow.SetActive(true);
        text1.SetActive(true);
        StartCoroutine(wait3());
    }

    IEnumerator wait3()
    {
        yield return new WaitForSeconds(5f);
        text1.SetActive(false);
        text2.SetActive(true);
        StartCoroutine(wait4());
    }

    IEnumerator wait4()
    {
        yield return new WaitForSeconds(4f);
        text2.SetActive(false);
        text3.SetActive(true);
        StartCoroutine(wait5());
    }

    IEnumerator wait5()
    {
        yield return new WaitForSeconds(3f);
        text3.SetActive(false);
        text4.SetActive(true);
        StartCoroutine(wait6());
    }

    IEnumerator wait6()
    {
        yield return new WaitForSeconds(4f);
        // Final step: after text4 is hidden, the cinematic camera gives way to the main camera and
        // the controls.
        text4.SetActive(false);

        camerashow.SetActive(false);
        maincam.SetActive(true);
        controols.SetActive(true);
    }
}
