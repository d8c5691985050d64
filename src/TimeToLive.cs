/*
 * Each time this component is enabled, it schedules part to be deactivated LifeTime seconds later;
 * nothing is destroyed, so enabling it again restarts the countdown.
 */
using UnityEngine;

public class TimeToLive : MonoBehaviour
{
    public GameObject part;

    [Tooltip("Specifies the life time of the GameObject. After this time the GameObject is destroyed.")]
    public float LifeTime = 1.0f;

    void OnEnable()
    {
        Invoke("DestroyGO", LifeTime);
    }

    void DestroyGO()
    {
        part.SetActive(false);
        CancelInvoke("DestroyGO");
    }
}
