using UnityEngine;

/// <summary>
/// The accident scene; the police arrive when a level starts.
/// </summary>
public class AccidentScript : MonoBehaviour
{
    public GameObject police;

    public void OnPolice()
    {
        police.SetActive(true);
    }
}
