/*
 * Animates a Text's number from the last shown score to a target over duration seconds, playing a
 * sound meanwhile and raising onCounterComplete at the end. On enable it fills missing references
 * from the same object. It then parses that object's own Text as the target, so the text must hold
 * an integer. StartCounnterEffect restarts the CountTo coroutine by name, so a new target
 * interrupts a running count.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Events;
 
//this script will trigger a counter effect from 0 to any amount you specify

[RequireComponent(typeof(AudioSource))]
public class CounnterEffect: MonoBehaviour
{

	public float duration = 0.5f; 
	private int score=0;
	public Text ScoreCounttext;
	public AudioSource counterSound;

	public UnityEvent onCounterComplete;
  

	void OnEnable(){
		if (!ScoreCounttext || ScoreCounttext == null){
			ScoreCounttext = gameObject.GetComponent<Text>();
		}
		if(!counterSound || counterSound == null){
			counterSound = gameObject.GetComponent<AudioSource>();
		}
		counterSound.Stop();
		StartCounnterEffect(int.Parse(gameObject.GetComponent<Text> ().text));
	}


	public void StartCounnterEffect(int target){
		
		StopCoroutine("CountTo"); 
		StartCoroutine("CountTo",target);
		
	}
	
	IEnumerator CountTo (int target)
	{

		counterSound.Play();
		int start = score;
		
		// Unscaled time keeps the count running even when Time.timeScale is 0.
		for (var timer = 0f; timer < duration; timer += Time.unscaledDeltaTime) {
			float progress = timer / duration; 
			// With start 0, target 100, duration 0.5 and timer 0.25, this shows 50.
			score = (int)Mathf.Lerp (start,target, progress);
			ScoreCounttext.text = score.ToString();
			yield return null;
		}
		
		score = target;
		ScoreCounttext.text = score.ToString();
		counterSound.Stop();
		
		if(onCounterComplete!= null){
			onCounterComplete.Invoke();
		}
	}
	
	
	IEnumerator AnimateFinalScore( int target ) {
		float lerpTime = 0;
		counterSound.Play();
		while (lerpTime < duration) {
			lerpTime += Time.unscaledDeltaTime;
			score= (int)Mathf.Lerp( score, target, lerpTime / duration );
			ScoreCounttext.text =  score.ToString();
			yield return null;
		}
		score = target;
		ScoreCounttext.text =  score.ToString();
		counterSound.Stop();
	}
}
