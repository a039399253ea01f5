/*
 * Drifts the object rightward each physics step with a sine-based vertical bob. Past x = 500 it
 * wraps to x = -500 with a random height and new random speeds.
 */
using UnityEngine;

public class buom : MonoBehaviour {
	float agle;
	public float speedy;
	public float speedx;

	// Use this for initialization
	void Start () {
		speedx=Random.Range(0.8f,2f);
		speedy=Random.Range(0.01f,0.08f);		
		// The int overload of Random.Range gives a whole number from 0 to 89, used as radians.
		agle=Random.Range(0,90);
	}
	
	// Update is called once per frame
	void FixedUpdate () {
		agle+=speedy;
		// Each step moves y by 5 times the sine of the angle, so y changes by at most 5 units per
		// step.
		transform.localPosition=transform.localPosition+new Vector3(speedx,5*Mathf.Sin(agle),0);
		if (transform.localPosition.x>500) {
			transform.localPosition=new Vector3(-500,Random.Range(-200,300),0);
			speedx=Random.Range(0.8f,2f);
			speedy=Random.Range(0.01f,0.08f);		
			agle=Random.Range(0,90);
		}
	
	}
}
