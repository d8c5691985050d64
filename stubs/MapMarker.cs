// Stand-in for the minimap package's marker: the game only switches it on and off.
using UnityEngine;

public class MapMarker : MonoBehaviour
{
}
