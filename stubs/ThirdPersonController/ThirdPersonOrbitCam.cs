// Stand-in for the third-person controller package: the camera that orbits the player. It keeps
// the offsets and the vertical limit that the behaviours set; it draws nothing.
using UnityEngine;

public class ThirdPersonOrbitCam : MonoBehaviour
{
    public Vector3 pivotOffset = new Vector3(0f, 1.7f, 0f);
    public Vector3 camOffset = new Vector3(0f, 0f, -3f);
    public float maxVerticalAngle = 30f;

    public Vector3 targetPivotOffset, targetCamOffset;

    void Awake()
    {
        ResetTargetOffsets();
    }

    public void SetMaxVerticalAngle(float angle) { maxVerticalAngle = angle; }

    public void ResetTargetOffsets()
    {
        targetPivotOffset = pivotOffset;
        targetCamOffset = camOffset;
    }
}
