/*
 * Plays one of three clips on the object's AudioSource, which must be present. PlayOneShot lets
 * the clips overlap instead of cutting each other off.
 */
using UnityEngine;

public class DragonSound : MonoBehaviour {

    public AudioClip dragonfly, dragonroar, lionroar;

	// Use this for initialization
	void Start () {
	
	}

    public void DragonFly()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(dragonfly);

    }

    public void DragonRoar()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(dragonroar);


    }

    public void LionRoar()
    {
        gameObject.GetComponent<AudioSource>().PlayOneShot(lionroar);
    }

}
