/*
 * While start is set, turns this object toward target and lerps toward it each frame with t rising
 * by deltaTime/500, so each step covers a growing fraction of the remaining gap.
 */
using UnityEngine;

public class TargetPoint : MonoBehaviour
{
    public Transform target;

    public float t;

    public bool start;

    float time2reach = 500;



    // Update is called once per frame
    void Update()
    {
        if (start == true)
        {
            OnTarget();
        }
    }

    public void OnTarget()
    {
        transform.LookAt(target.transform);

        t += Time.deltaTime / time2reach;

        transform.position = Vector3.Lerp(transform.position, target.transform.position, t);
    }
}
