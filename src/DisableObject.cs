/*
 * Each time the object is enabled, it deactivates itself after time seconds.
 */
using UnityEngine;

public class DisableObject : MonoBehaviour {


    public float time;


	// Use this for initialization
	void Start () {
		
	}

    void OnEnable()
    {
        Invoke("Hide",time);
    }

    void Hide()
    {
        gameObject.SetActive(false);
    }

}
