using UnityEngine;

public class CamerRotate : MonoBehaviour
{
    public Transform target;
    public float speed = 10f;

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(target);
        // Local left after LookAt each frame circles the camera around target.
        transform.Translate(Vector3.left * speed * Time.deltaTime);
        
    }
}
