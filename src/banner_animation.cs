/*
 * Plays a popup sound when the banner starts, if sound is on and the tag isn't "push". Its public
 * methods hide the banner or stop its Animator.
 */
using UnityEngine;

public class banner_animation : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		if (game_controller.current.sound&&this.tag!="push") {
            SoundBase.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundBase.Instance.popup [0]);
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	public void hideReadyGo(){
		// The status is set to Tutorial before hiding, so play stays paused after this banner.
		GamePlay.Instance.GameStatus = GameState.Tutorial;
		this.gameObject.SetActive (false);
	}
	public void hideBaner(){
		this.gameObject.SetActive (false);

	}
	public void stopanimation(){
		this.GetComponent<Animator> ().enabled = false;
	}
}
