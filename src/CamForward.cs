using UnityEngine;

public class CamForward : MonoBehaviour
{
     public Transform carTarget;
     public float speed = 1f;

    // Update is called once per frame
    void Update()
    {
        transform.LookAt(carTarget);
        // Local forward after LookAt, so it keeps closing in on carTarget.
        transform.Translate(Vector3.forward * speed * Time.deltaTime);

    }
}
