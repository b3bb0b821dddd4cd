/*
 * Plays the attached AudioSource when Push2 is pressed, ignoring repeat presses for two seconds.
 */
using UnityEngine;

public class pushSound1 : MonoBehaviour {
	AudioSource Audio;
	float timer;

	void Start(){
		Audio = GetComponent<AudioSource>();
	}
	
	void Update () {
		if(timer > 0){
			timer -= Time.deltaTime;
		}
		if(ETCInput.GetButtonDown("Push2") && timer <= 0)
		{
			timer = 2f;
			Audio.Play();
		}

	}
}
