using UnityEngine;

/// <summary>
/// Put on a "pick" tagged collider; PicablObject is the item that the player carries away.
/// </summary>
public class PickUpObject : MonoBehaviour
{
    public GameObject PicablObject;
}
