/*
 * Plays a gate's Spine animations. The saved broken state is shown at start, and breaking plays a
 * break animation followed by the broken pose three seconds later.
 */
using UnityEngine;
using Spine.Unity;
using System.Collections;

public class gate : MonoBehaviour {
		
	int gate_id;
	[SpineAnimation]
	public string G_nomal;
	[SpineAnimation]
	public string G_break;
	[SpineAnimation]
	public string G_broked;
	SkeletonGraphic skeletonAnimation;

	void Start () {
		skeletonAnimation = GetComponent<SkeletonGraphic>();
		initID ();
	}

	public void break_gate(){
		skeletonAnimation.startingAnimation = G_break;
		// The skeleton is re-initialised so that the new starting animation takes effect.
		skeletonAnimation.Initialize(true);
		StartCoroutine (delay ());
	}


	IEnumerator delay(){
		yield return new WaitForSeconds (3f);
		skeletonAnimation.startingAnimation = G_broked;
		skeletonAnimation.Initialize(true);
	}

	void initID(){
		// Expects names such as "gate (3)": removing ")" gives "gate (3", and skipping six
		// characters leaves "3".
		string a = transform.name.Replace(")", string.Empty);
		a = a.Substring(6);
		gate_id = int.Parse (a);
		// A stored value of 1 for this gate's key shows it already broken.
		if (PlayerPrefs.GetInt ("gate"+gate_id) == 1) {
			skeletonAnimation.startingAnimation = G_broked;
			skeletonAnimation.Initialize(true);
		}
			
	}

}
