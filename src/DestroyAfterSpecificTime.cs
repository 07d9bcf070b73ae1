using UnityEngine;

public class DestroyAfterSpecificTime : MonoBehaviour {

    public float time;

	// Use this for initialization
	void Start () {
        // Destroys the whole object after time seconds; 0 removes it at the end of the frame.
        Destroy(gameObject, time);
	}
	
}
