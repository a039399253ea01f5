using UnityEngine;

public class tabs_controller : MonoBehaviour {
	public GameObject btn_group;
	public GameObject PanelGroup;
	public bool isPnHudMap;
	void Start () {
	
	}

    /// <summary>
    /// An id of -1 closes all tabs after 0.5 s. Any other id cancels a pending close, shows that
    /// panel and sets each button's on/off pair in the same loop.
    /// </summary>
    public void changTab(int id){
		if(id==-1)
			Invoke ("delay",0.5f);
		else {
			CancelInvoke ("delay");
			int numbObj=btn_group.transform.childCount;
			if(isPnHudMap){
				// On the map HUD the last two buttons are not tabs, so they are excluded.
				// PanelGroup needs at least as many children as are counted.
				numbObj=btn_group.transform.childCount-2;
			}
			for (int i=0;i<numbObj;i++){	
				if(i==id){
					PanelGroup.transform.GetChild(i).gameObject.SetActive(true);
					btn_group.transform.GetChild(i).transform.Find("btn_off").gameObject.SetActive(true);
					btn_group.transform.GetChild(i).transform.Find("btn_on").gameObject.SetActive(false);
				}
				else {
					PanelGroup.transform.GetChild(i).gameObject.SetActive(false);
					btn_group.transform.GetChild(i).transform.Find("btn_off").gameObject.SetActive(false);
					btn_group.transform.GetChild(i).transform.Find("btn_on").gameObject.SetActive(true);
				}
			}
		}
	}

	void delay()
	{
		int numbObj=btn_group.transform.childCount;
		if(isPnHudMap){
			numbObj=btn_group.transform.childCount-2;
		}
		for (int i=0;i<numbObj;i++){	
			PanelGroup.transform.GetChild(i).gameObject.SetActive(false);
			btn_group.transform.GetChild(i).transform.Find("btn_off").gameObject.SetActive(false);
			btn_group.transform.GetChild(i).transform.Find("btn_on").gameObject.SetActive(true);
		}
	}
}
