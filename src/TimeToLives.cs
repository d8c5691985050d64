using UnityEngine;

public class TimeToLives : MonoBehaviour
{
	[Tooltip("Specifies the life time of the GameObject. After this time the GameObject is destroyed.")]
	public float LifeTime = 1.0f;

	// Start is called before the first frame update
	void Start()
    {
		// The timer starts once. Unlike TimeToLive, this destroys the object instead of hiding it,
		// so it is never reused.
		Invoke("DestroyGO", LifeTime);
    }

    void DestroyGO()
    {
        Destroy(gameObject);
    }
}
