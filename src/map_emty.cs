/*
 * Unlocks a map tile whose gate number, parsed from its name, is at or below the player's active
 * gate, and shows the stars earned in that gate's ten levels.
 */
using UnityEngine;
using UnityEngine.UI;

public class map_emty : MonoBehaviour {
	int currenGate;
	public Text numbStar;
	public MapFace mapface;
	int numb;
	void Start () {
		string a = transform.name.Replace(")", string.Empty);
		// After ")" is removed, everything past the first 11 characters must be a number, or
		// int.Parse throws.
		a = a.Substring(11);
		currenGate = int.Parse (a);
		int LevelActive=game_controller.current.get_gate_active();
		if(currenGate<=LevelActive)
			activemap();
	}
	void Update () {
	}
	void activemap(){
		transform.GetChild (0).gameObject.SetActive (true);
		transform.GetChild (1).gameObject.SetActive (false);

			for (int i = 1; i < 11; i++) {
				// Gate 2 sums levels 21 to 30; the fixed /30 assumes ten levels.
				numb+=PlayerPrefs.GetInt (string.Format("Level.{0:000}.StarsCount", (currenGate*10+i)));
		}
		numbStar.text = numb + "/30";
	}

	public void jumptomap(){
		mapface.jumptomap (currenGate);
	}
}
