/*
 * Unity component that holds an effect object reference and does nothing each frame.
 */
using UnityEngine;

public class DragonScript : MonoBehaviour {
	public GameObject effect;

	void Update () {
	
	}
}
