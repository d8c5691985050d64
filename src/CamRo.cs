using UnityEngine;

public class CamRo : MonoBehaviour
{
    public Transform carTarget;
    public float speed = 1f;

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(carTarget);
        // Local left after LookAt each frame circles the camera around carTarget.
        transform.Translate(Vector3.left * speed * Time.deltaTime);

    }
}
