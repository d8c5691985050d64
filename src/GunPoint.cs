/*
 * Keeps the play button and one purchase box in step with whether gun number carNo is owned, read
 * from the PlayerPrefs key "Gun" plus carNo, where 0 means not owned. Start sets this once and
 * Update repeats it every frame, so a purchase stored by another script appears without any call
 * into this one.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.Advertisements;
public class GunPoint : MonoBehaviour
{
    public int carNo;
    public GameObject play;
    public GameObject[] PurchaseBox;
    private int getNo;

    // Use this for initialization
    void Start()
    {
        Debug.Log("Start is being called for car:" + carNo);
        for (int i = 0; i < PurchaseBox.Length; i++)
        {
            PurchaseBox[i].SetActive(false);
        }
        // carNo is also used as an index into PurchaseBox, so it must lie within that array.
        if (PlayerPrefs.GetInt("Gun" + carNo) == 0)
        {
            play.SetActive(false);
            PurchaseBox[carNo].SetActive(true);
        }
        else
        {
            play.SetActive(true);
            PurchaseBox[carNo].SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Every box except the one at carNo stays hidden.
        for (int i = 0; i < PurchaseBox.Length; i++)
        {
            if (i == carNo)
            {
                if (PlayerPrefs.GetInt("Gun" + carNo) == 0)
                {
                    play.SetActive(false);
                    PurchaseBox[i].SetActive(true);
                }
                else
                {
                    play.SetActive(true);
                    PurchaseBox[i].SetActive(false);
                }
            }
            else
            {
                PurchaseBox[i].SetActive(false);
            }
        }
    }
}
