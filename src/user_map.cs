/*
 * Shows the player's active level plus one on a nested child's text and moves this object to
 * sibling index level divided by ten.
 */
using UnityEngine;

public class user_map : MonoBehaviour {
	void Start () {
		int level = game_controller.current.get_level_active ();
		setindex (level);
	}
	
	void Update () {
	
	}

	void setindex(int level){
		transform.GetChild(3).GetChild (0).GetComponent<UnityEngine.UI.Text> ().text = (level+1).ToString();
		transform.SetSiblingIndex (level / 10);
	}
}
