/*
 * Game-wide state kept in one object that stays loaded across scene changes. Gems, lives, level
 * and ids are properties whose setters write straight to PlayerPrefs, so every change is saved at
 * once. On wake the component reloads those values and copies older skin-ownership keys forward.
 * On first launch it grants starter gems, full lives and boost flags. Progress figures are not
 * stored; they are computed by scanning per-level PlayerPrefs keys up to maxlevel, and loading the
 * game scene costs a life.
 */
using UnityEngine;
using Stores.Purchasing;

public class game_controller : MonoBehaviour {
	/// <summary>
	/// Set to the first instance that wakes; other scripts reach game state through this reference.
	/// </summary>
	public static game_controller current;

	public int maxlevel;
	int _current_level;
	[HideInInspector]
	public bool startGame = false;
	[HideInInspector]
	public bool win;
	[HideInInspector]
	public bool KeepPop;
	[HideInInspector]
	public bool firtstart=true;
	[HideInInspector]
	public bool sound;
	[HideInInspector]
	public bool music;
	[HideInInspector]
	public bool PushState = true;
	[HideInInspector]
	public int sale=0;
    [HideInInspector]
    public int proportion = 0;

	public int[] price;
	public int[] salePrice;

	[HideInInspector]
	public int numbFail;
	/// <summary>
	/// Pending scene load; LoadScene ignores new requests until this one is done.
	/// </summary>
	public AsyncOperation async = null; 

	int _UserId;
	int _CharId;
	[HideInInspector]
	public bool UnLimitTime=false;

	[HideInInspector]
	public int _SkinId;
	int _Gems;
	int _Lifes;
	/// <summary>
	/// Upper limit for Lifes, enforced by AddLife and GetLife but not by the Lifes setter.
	/// </summary>
	public int CapOfLife=5;
	public int GuestGems;

	/// <summary>
	/// The stored key is OpenLevel, not current_level.
	/// </summary>
	public int current_level{
		get{
			return _current_level;}
		set{_current_level=value;
			PlayerPrefs.SetInt ("OpenLevel" , _current_level);
		}
	}

	public int UserId{
		get{
			return _UserId;}
		set{_UserId=value;
			PlayerPrefs.SetInt ("UserId" , _UserId);
		}
	}

	public int CharId{
		get{
			return _CharId;}
		set{_CharId=value;
			PlayerPrefs.SetInt ("CharId" , _CharId);
		}
	}

	[HideInInspector]
	public int SkinId{
		get{
			return _SkinId;}
		set{_SkinId=value;
			PlayerPrefs.SetInt ("skinId" , _SkinId);
		}
	}

	public int Gems{
		get{
			return _Gems;}
		set{_Gems=value;
			PlayerPrefs.SetInt ("Gems",_Gems);
		}
	}

	public int Lifes{
		get{
			return _Lifes;}
		set{_Lifes=value;
			PlayerPrefs.SetInt ("Lifes",_Lifes);
		}
	}
  
	void Awake(){    
		// DestroyImmediate does not end this method, so the loads below still run on a duplicate.
		// They re-read the same saved values.
		if (current)
			DestroyImmediate (gameObject);     
		else {
			
			current = this;
			DontDestroyOnLoad (gameObject);  
		}
		startGame = true;
		soundcheck ();
		// Each assignment goes through a property setter, which writes the value back under the
		// same key. A missing key loads and saves as 0.
		UserId=PlayerPrefs.GetInt ("UserId");
		SkinId=PlayerPrefs.GetInt ("skinId");
		CharId = PlayerPrefs.GetInt ("CharId");

		Gems = PlayerPrefs.GetInt ("Gems");
		Lifes = PlayerPrefs.GetInt ("Lifes");
        Debug.Log("Convert Char");
        // Promotes old Skin_i flags to Skin_0_i for i from 0 to 10. This loop must run before the
        // next one so those flags continue on: Skin_3 set gives Skin_0_3, then Skin_1:3.
        for (int i = 0; i < 11; i++)
        {
            if (PlayerPrefs.GetInt("Skin_" + i) == 1)
                PlayerPrefs.SetInt("Skin_0_" + i, 1);
        }
        for (int i = 0; i < 11; i++)
        {
            if (PlayerPrefs.GetInt("Skin_0_" + i) == 1)
                PlayerPrefs.SetInt("Skin_1:" + i, 1);
            if (PlayerPrefs.GetInt("Skin_1_" + i) == 1)
                PlayerPrefs.SetInt("Skin_3:" + i, 1);
            if (PlayerPrefs.GetInt("Skin_2_" + i) == 1)
                PlayerPrefs.SetInt("Skin_2:" + i, 1);
        }
    }

	void Start(){

		// A missing key reads 0, so this block runs on first launch only.
		if(PlayerPrefs.GetInt("Lauched")==0)
		{
			AddGems(50);
			// Because AddLife clamps to CapOfLife, a new player starts with exactly CapOfLife
			// lives.
			AddLife(CapOfLife);
			PlayerPrefs.SetInt("Lauched",1);
			// Concatenating with an empty string turns the enum value into its name, and that name
			// is used as the key.
			PlayerPrefs.SetInt(""+BoostType.ShowMoreWay,1);
			PlayerPrefs.SetInt(""+BoostType.ThreeBallShow,1);
			PlayerPrefs.SetInt(""+BoostType.RedBallBoost,1);
			PlayerPrefs.SetInt(""+BoostType.LockDead,1);
			PlayerPrefs.SetInt(""+BoostType.LockDevil,1);
			PlayerPrefs.SetInt(""+BoostType.RainBow,1);
			PlayerPrefs.SetInt(""+BoostType.Dragon,1);
			PlayerPrefs.SetInt(""+BoostType.LocksubHolo,1);
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// A stored value of 0, including a missing key, means on; any other value means off.
	/// </summary>
	void soundcheck(){
		if (PlayerPrefs.GetInt ("Sound") == 0)
			sound = true;
		else
			sound = false;
		if (PlayerPrefs.GetInt ("Music") == 0)
			music = true;
		else
			music=false;
	}

	public int get_level_active(){
		return count_level();
	}

	/// <summary>
	/// Ten levels make one gate: with 23 scored levels this returns 2.
	/// </summary>
	public int get_gate_active(){
		return count_level () / 10;
	}

	/// <summary>
	/// Counts every index below maxlevel that has a Score key, whether or not the scored levels are
	/// consecutive.
	/// </summary>
	private int count_level(){
		int index = 0;
		for (int i = 0; i < maxlevel; i++) {
			if (PlayerPrefs.HasKey ("Score" + i)) {
				index++;
			}
		}
		return index;
	}

	public void RestoreLifes()
	{
		Lifes=CapOfLife;
	}

	/// <summary>
	/// With CapOfLife 5, Lifes 4 plus 3 gives 7, which is clamped to 5. Both assignments are
	/// written to PlayerPrefs.
	/// </summary>
	public void AddLife(int count)
	{
		Lifes+=count;
		if(Lifes>CapOfLife)
			Lifes=CapOfLife;
	}

	public int GetLife()
	{
		if(Lifes>CapOfLife)
			Lifes=CapOfLife;
		return Lifes;
	}


	/// <summary>
	/// Does nothing when lives are already 0 or unlimited time is on; otherwise subtracts count
	/// without further checks.
	/// </summary>
	public void SpendLife(int count)
	{
		if(Lifes>0 && !current.UnLimitTime)
			Lifes-=count;
	}

	public void AddGems(int count)
	{
		Gems+=count;
	}

	/// <summary>
	/// Applies no lower bound; this method does not check the balance.
	/// </summary>
	public void SpendGems(int count)
	{
		Gems-=count;
	}

	public int HighScore(){
		int scodes = 0;
		for (int i = 0; i < maxlevel; i++) {
			scodes += PlayerPrefs.GetInt ("Score" + i, 0);
		}
		return scodes;
	}

	public int HighStar(){
		int Star=0;		
		for (int i = 0; i < maxlevel; i++) {
			// Level 7 reads the key Level.007.StarsCount; missing keys add 0.
			Star += PlayerPrefs.GetInt (string.Format ("Level.{0:000}.StarsCount", i), 0);
		}
		return Star;
	}

	public void turnoffSound(){
		AudioListener.volume=0;
	}

	public void turnonSound(){
		AudioListener.volume=1;
	}

	/// <summary>
	/// Requests made while an earlier load is still in progress are dropped entirely, including the
	/// life cost.
	/// </summary>
	public void LoadScene(string name) {
		if (async != null && !async.isDone) {
			return;
		}

		current.async = Application.LoadLevelAsync (name);
		// Entering the game scene costs one life at the moment the load starts.
		if(name=="game")
		{
			current.SpendLife(1);
		}
	}

	public void OpenURL(){
		Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.identifier);
	}

	public void LogEventString(string str) {
		CC_Interface.Current.LogEvtString (str);
	}

	public void LogEventInt(string name,int level) {
		CC_Interface.Current.LogEvtLevel (level);
	}
}
