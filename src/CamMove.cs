using UnityEngine;

public class CamMove : MonoBehaviour
{
     public Transform carTarget;
     public float speed = 1f;

    // Update is called once per frame
    void Update()
    {
        // Scaled by deltaTime: speed 1 means one unit per second backward.
        transform.Translate(Vector3.back * speed * Time.deltaTime);

    }
}
