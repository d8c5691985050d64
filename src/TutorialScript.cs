/*
 * On level 1 only, plays a timed intro: shows the first level object, runs the camera animator,
 * disables levelManager, then reveals the destination point, a fade and the joystick hint in
 * stages.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class TutorialScript : MonoBehaviour
{
    public static TutorialScript instance;

    public GameObject[] Levels;

    public GameObject imgFadeOut;

    public GameObject mainCam;

    public GameObject destinationPoint;

    public GameObject gamePlayOpen;

    public GameObject touchPad;

    public GameObject controlerPlay;

    public GameObject mainCanvas;

    public GameObject jotStickHint;

    public GameObject baseStick;

    public Animator anim;

    bool IsPlay;

    int curLevel;

    private void Awake()
    {
        curLevel = Preferences.Instance.Level;

        instance = this;

        if (Preferences.Instance.Level == 1)
        {
            // Levels is indexed by Level minus 1, so Levels[0] is level 1.
            Levels[curLevel - 1].SetActive(true);

            mainCam.GetComponent<Animator>().enabled = true;

            FindObjectOfType<levelManager>().enabled = false;

            StartCoroutine(OnTutorial());
        }
    }

    IEnumerator OnTutorial()
    {
        // The waits of 3, 2 and 4 seconds use scaled time.
        yield return new WaitForSeconds(3);
        
        destinationPoint.SetActive(true);

        yield return new WaitForSeconds(2);

        imgFadeOut.SetActive(true);
        mainCam.GetComponent<Animator>().enabled = false;

        IsPlay = true;

        yield return new WaitForSeconds(4);

        if (IsPlay)
        {
            // Nine seconds in, the gameplay controls are hidden and the main canvas with the
            // animated joystick hint is shown instead.
            baseStick.GetComponent<Animator>().enabled = true;

            jotStickHint.SetActive(true);

            mainCanvas.SetActive(true);

            gamePlayOpen.SetActive(false);

            controlerPlay.SetActive(false);

            touchPad.SetActive(false);

            imgFadeOut.SetActive(false);
        }
    }

}
