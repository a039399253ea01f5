/*
 * Drives a Facebook sign-in chain with the Facebook SDK: initialise the SDK, log in, then do
 * post-login work. Post-login work grants a one-time gem bonus, fetches the profile picture and
 * connects the same token to GameSparks. A successful GameSparks connect posts the player's score,
 * star and level totals as events. Each stage continues from the previous stage's callback, so
 * calling setInit at any point resumes the chain from whatever stage is still missing. Sharing a
 * store link uses the same chain when the player isn't logged in.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;

using Facebook.Unity;

using GameSparks.Core;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using System.IO;

public class facebookingame : MonoBehaviour {
	public GameObject Panellogin;
	string permissions;
	public bool isInSettingMenu=false;
	/// <summary>
	/// Reward counts passed to the result popup; only index 2, the gem amount, is set in this code.
	/// </summary>
	int[] arritem=new int[14];
	/// <summary>
	/// Counts every GameSparkslogin call made on this instance. The error path retries only while
	/// the count is below 5.
	/// </summary>
	int numReconect=0;


	/// <summary>
	/// Checks in order whether the SDK is initialised and whether the player is logged in, then
	/// starts the first stage that is missing.
	/// </summary>
	public void setInit()
  {
			if(!FB.IsInitialized){
			FB.Init(initCallback,OnHideUnity);
		} else if(!FB.IsLoggedIn){
			Facebooklogin();
		} else {
			afterlogin();
		}
  }

	void initCallback()
	{
		// Init can finish without the SDK being ready; in that case the chain stops here and only
		// a log line is written.
		if (FB.IsInitialized) {
			FB.ActivateApp();
			if(!FB.IsLoggedIn){
				Facebooklogin();
			} else {
				afterlogin();
			}
		} else {
			Debug.Log ("Failed to Initialize the Facebook SDK");
		}
	}
	/// <summary>
	/// Pauses game time while the SDK hides the game (On is false) and restores normal speed when
	/// the game is shown again.
	/// </summary>
	void OnHideUnity(bool On)
	{
		if(On){
			Time.timeScale=1;
		}else{
			Time.timeScale=0;
		}
	}
	public void Facebooklogin()
	{
		FB.LogInWithReadPermissions(new List<string>(){"user_friends"},LoginCallback);
	}
	private void LoginCallback(ILoginResult result) {
		// A result without an error can still leave the player logged out, for example after a
		// cancel, so the chain continues only when the SDK confirms the login.
		if (result.Error==null) {
			if (FB.IsLoggedIn) {
				afterlogin ();
			}
		} else {
			Debug.Log ("Connecting failed"+result);
		}
	}
	void afterlogin()
	{
		Debug.Log("after Login");
		GameSparkslogin();
		// A missing key reads as 0, so the 400-gem bonus is given on the first login only. Setting
		// flagFB to 1 afterwards stops it from repeating.
		if(PlayerPrefs.GetInt("flagFB")==0){
			game_controller.current.AddGems(400);
			arritem[2]=400;
			PAY_Managaer.instance.PopupSuccess.GetComponent<Result_Pop>().OpenResul(true,arritem);
			if(game_controller.current.sound)
				SoundBase.Instance.GetComponent<AudioSource>().PlayOneShot(SoundBase.Instance.Purchasecomplete);
			PlayerPrefs.SetInt("flagFB",1);
		}
		PlayerPrefs.SetInt("FBlogout",0);
		GetUserInfo ();
		if(MenuManager.instance!=null) {
			MenuManager.instance.SetSttLoginFb(false);
		}

		// The object hides itself only when it is the object named loginFb and is not being used
		// inside the settings menu.
		if(this.gameObject.name == "loginFb" && !isInSettingMenu)
			gameObject.SetActive(false);

	}
	void GetUserInfo()	{
		FB.API(Util.GetPictureURL("me",128,128), HttpMethod.GET,FuntionGetProfilePic );
	}
	void FuntionGetProfilePic(IGraphResult result)	{
		if (result.Error==null)		{
			// Builds a sprite from the whole downloaded texture with its pivot at the bottom-left
			// corner, and stores it for other menu code to use.
			FB_Controller.saveAvatar=Sprite.Create(result.Texture,new Rect(0,0,result.Texture.width,result.Texture.height),new Vector2(0,0));
			if(MenuManager.instance!=null) {
				MenuManager.instance.LoginCallback(true);
				MenuManager.instance.SetAvatar();
				// If the banner at index 7 is showing, it is hidden and the next/previous buttons
				// are hidden with it.
				if(MenuManager.instance.lstTransBanner[7].gameObject.activeInHierarchy) {
					MenuManager.instance.lstTransBanner[7].gameObject.SetActive(false);
					MenuManager.instance.HideButtonNextPre();
					
				}
				MenuManager.instance.CheckIDSpecial();
			}
		}
	}
	public void shareGame()
    {
		if (FB.IsLoggedIn) {
			FB.ShareLink (
				new System.Uri ("https://play.google.com/store/apps/details?id="+Application.identifier),
				"Panda Bubble",
				"A Great Puzzle Game By Example Studio For Free on Mobile!",
                new System.Uri ("http://share.example/more_game/images/panda_share.jpg"),
				ShareCallBack
				
				);
		} else {
			// Not logged in: runs the init/login chain instead. The share itself isn't sent again
			// afterwards.
			setInit();
		}
    }
	public void ShareCallBack(IShareResult result)
	{
		// Cancel is checked first, then error, so only a share with a non-empty raw result and
		// neither of the other two counts toward the share mission.
		if (result.Cancelled)
		{
			Debug.Log("Share Cancelled");
		}
		else if (!string.IsNullOrEmpty(result.Error))
		{
			Debug.Log("Error on Share!");
		}
		else if (!string.IsNullOrEmpty(result.RawResult))
		{
			Debug.Log("Success on share");
			ConfigManager.instance.TimesShareFb++;
			ConfigManager.instance.CheckMissionShareFB();
		}
	}

	public void GameSparkslogin()
	{
		// The counter goes up even when the player isn't logged in and no request is sent.
		numReconect++;
        Debug.Log("FB Isloggin: "+FB.IsLoggedIn);
		if(FB.IsLoggedIn){
			new GameSparks.Api.Requests.FacebookConnectRequest ()
				.SetAccessToken (Facebook.Unity.AccessToken.CurrentAccessToken.TokenString)
				.Send ((response) =>
				{
					if (response.HasErrors)
					{
						Debug.Log("Something failed with connecting with Facebook");
					if(numReconect<5)
						{
							// Retries by calling itself again; the counter increments each time,
							// so at most five connect attempts are made per instance.
							GameSparkslogin();
						}
					}
					else
					{
					Debug.Log("Connecting GameSparks successful "+numReconect.ToString());
					// Sends totals summed across all levels together with the stored country; the
					// country is empty if none was saved.
					PostScores(game_controller.current.HighScore(),game_controller.current.get_level_active(),game_controller.current.HighStar(),PlayerPrefs.GetString("myCountry",string.Empty));
					}
				});
		}
	}
	/// <summary>
	/// Sends three separate GameSparks events, with level and country sharing one event. Each
	/// outcome is only written to the log and is not retried.
	/// </summary>
	public void PostScores(int score, int level,int star,string country)
	{
		new GameSparks.Api.Requests.LogEventRequest()
			.SetEventKey("SUBMIT_SCORE")
				.SetEventAttribute("SCORE",score)
				.Send((response) => {
					if (response.HasErrors)
					{
					Debug.Log("Failed");
					}
					else
					{
					Debug.Log("Successful");
					}
				});
		new GameSparks.Api.Requests.LogEventRequest()
			.SetEventKey("SUBMIT_STAR")
				.SetEventAttribute("STAR",star)
				.Send((response) => {
					if (response.HasErrors)
					{
					Debug.Log("Failed");
					}
					else
					{
					Debug.Log("Successful");
					}
				});
		new GameSparks.Api.Requests.LogEventRequest()
			.SetEventKey("SUBMIT_LEVEL")
				.SetEventAttribute("LEVEL",level)
				.SetEventAttribute("COUNTRY",country)
				.Send((response) => {
					if (response.HasErrors)
					{
						Debug.Log("Failed");
					}
					else
					{
					Debug.Log("Successful");
					}
				});
	}
}
