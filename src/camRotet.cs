using UnityEngine;

public class camRotet : MonoBehaviour
{
    public Transform carTarget;
    public float speed = 1f;

    // Update is called once per frame
    void Update()
    {
        // With no LookAt, it drifts straight back along its local axis.
        transform.Translate(Vector3.back * speed * Time.deltaTime);

    }
}
