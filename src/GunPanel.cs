/*
 * Trigger zone: when a Player-tagged collider enters, it hides its own object and, half a second
 * later, switches from the main camera and panel to the gun-selection camera and store. The static
 * instance lets the store screen switch back.
 */
using UnityEngine;
using UnityEngine.UI;
public class GunPanel : MonoBehaviour
{
    public static GunPanel instance;

    public GameObject GunStore;
    public GameObject MainCam;
    public GameObject gunSelectionCam;

    public GameObject mainPanel;

    // Start is called before the first frame update
    void Start()
    {
        // Assigned in Start, so instance stays null until this object has started.
        instance = this;
    }
    public void OnTriggerEnter(Collider other)
    {
        if(other.CompareTag("Player"))
        {
            this.gameObject.SetActive(false);
            Invoke("openPanel",0.5f);
        }
    }

    void openPanel()
    {
        gunSelectionCam.SetActive(true);
        GunStore.SetActive(true);
        MainCam.SetActive(false);

        mainPanel.SetActive(false);

        CancelInvoke("openPanel");
    }

}
