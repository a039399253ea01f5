using UnityEngine;
using UnityEngine.UI;
public class chagelevelgb : MonoBehaviour {
	// Use this for initialization
	void Start () {
		// Level 1 to 10 loads sprite "1", 11 to 20 loads "2".
		transform.GetComponent<Image>().sprite = Resources.Load<Sprite>((game_controller.current.current_level-1)/10 + 1 + "");
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
