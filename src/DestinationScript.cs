/*
 * Runs a timed tutorial sequence when the player reaches this goal. OnTriggerEnter hides the
 * markers, swaps the joystick for the touch pad and schedules Fadeout after 2 s. Fadeout shows a
 * fade image and starts waitForDest, which shows a hand hint and later the fly controls. otherWait
 * is called from elsewhere and continues the chain: finalDes stops flying and shows a second hand
 * hint, and off hides that hint after 5 s and reveals the next destination.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DestinationScript : MonoBehaviour
{
    /// <summary>
    /// Set in Start, so other scripts can reach this object through it only after Start has run.
    /// </summary>
    public static DestinationScript instance;
    public Image imagefadeout;
    public Image imageHint;
    public Image handImg;
    public Image otherHint;
    public GameObject joyStick;
    public GameObject touchPad;
    public GameObject controler;
    public GameObject sprintbtn;
    public GameObject firebtn;
    public GameObject flyBtn;
    public GameObject baseballbtn;
    public GameObject waterfirebnt;
    public GameObject player;
    public GameObject P1;
    public GameObject P2;
    public GameObject P3;
    public GameObject otherhand;
    public GameObject imgHandHint;
    public GameObject FindDes;
    public GameObject PartDes;
    public Transform newPosition;
    Animator anim;
    void Start()
    {
        instance = this;
         
    }

    public void OnTriggerEnter(Collider other)
    {
        
        if(other.CompareTag("Player"))
        {
            // The goal's collider is switched off so that the sequence runs once.
            Destroy(GetComponent<ParticleSystem>());
            GetComponent<Collider>().enabled = false;
            P1.SetActive(false);
            P2.SetActive(false);
            P3.SetActive(false);
            TutorialScript.instance.jotStickHint.SetActive(false);
            player.GetComponent<MoveBehaviour>().enabled = false;
            touchPad.SetActive(true);
            joyStick.SetActive(false);
            // Invoke and CancelInvoke find the method by its string name, so renaming Fadeout,
            // finalDes or off silently breaks the chain.
            Invoke("Fadeout", 2f);
        }

    }

    void Fadeout()
    {
        imagefadeout.gameObject.SetActive(true);
        player.GetComponent<MoveBehaviour>().enabled = true;

        StartCoroutine(waitForDest());
        CancelInvoke("Fadeout");
    }
    IEnumerator waitForDest()
    {
        yield return new WaitForSeconds(4f);
        imagefadeout.gameObject.SetActive(false);
        imageHint.gameObject.SetActive(true);
        handImg.gameObject.SetActive(true);

        yield return new WaitForSeconds(7f);
        handImg.gameObject.SetActive(false);
        imageHint.gameObject.SetActive(false);

        otherHint.gameObject.SetActive(true);
        controler.SetActive(true);
        sprintbtn.SetActive(false);
        firebtn.SetActive(false);
        baseballbtn.SetActive(false);
        waterfirebnt.SetActive(false);
        // Flight is turned on 13 s after the trigger: 2 s before Fadeout, then 4 s and 7 s in this
        // coroutine.
        player.GetComponent<FlyBehaviour>().enabled = true;
        StopCoroutine(waitForDest());

    }

    public void otherWait()
    {
        Invoke("finalDes", 0.1f);
    }
    void finalDes()
    {
        print("enter2");
        // Flying is cleared on the shared FlyBehaviour instance before the hand hint is shown.
        FlyBehaviour.instance.IsFly = false;

        otherhand.SetActive(true);
        imgHandHint.SetActive(true);
        Invoke("off", 5f);

        CancelInvoke("finalDes");
    }
    void off()
    {
        PartDes.GetComponent<MapMarker>().enabled = true;
        otherhand.SetActive(false);
        imgHandHint.SetActive(false);
        FindDes.SetActive(true);
        joyStick.SetActive(true);
        PartDes.SetActive(true);
        CancelInvoke("off");
    }
}
