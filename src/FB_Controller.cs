/*
 * Links the game to Facebook and GameSparks. setInit initializes the Facebook SDK if needed and
 * logs in with read permissions. On success, afterlogin starts a GameSparks connect, a profile
 * picture fetch, an invitable friends fetch and the leaderboard UI. A successful GameSparks
 * connect posts score, star and level events and, when no MenuManager exists, pulls a three-entry
 * social leaderboard whose pictures fill LB_Image or become friend avatars on MapFace. Both score
 * paths, this one and QueryScores with ScoresCallback, compare the remote level with the OpenLevel
 * preference and either push the local value up or mark local levels and gates as played.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using Facebook.Unity;
using GameSparks;
using GameSparks.Api;
using GameSparks.Api.Requests;
using GameSparks.Api.Responses;

public class FB_Controller : MonoBehaviour {
		public Sprite DefaultAvt;
		/// <summary>
		/// Static so the profile picture loaded after login outlives this component and is reused
		/// by later scenes; Start only fills it with DefaultAvt while it is still null.
		/// </summary>
		public static Sprite saveAvatar;
		public Image[] LB_Image;
		/// <summary>
		/// Scratch value for both score paths, holding the last parsed remote score or level.
		/// </summary>
		private int myScore;
		[HideInInspector]
		public List<string> listIdFriends;
		public List<string> listIdchoose;
		public GameObject invitePanel;
		/// <summary>
		/// Reset and recounted on each friends result; Sentquestest sends nothing while it is zero.
		/// </summary>
		public static int CountInvite = 0;
		/// <summary>
		/// Set when an interactive login is started, and read by GetFriendLeaderboard to decide
		/// whether to reload the map scene.
		/// </summary>
		bool Reload = false;
		public Leaderboard lb;
		public daylygift dailyGift;
		public string countryLoad = string.Empty;
		/// <summary>
		/// Holds the ids of the first three users in ScoresCallback's response order, so each
		/// asynchronous picture result can find its LB_Image slot.
		/// </summary>
		string[] LB_ID = new string[3];
		/// <summary>
		/// Passed to the result popup; afterlogin writes only slot 2.
		/// </summary>
		int[] arritem = new int[14];
		/// <summary>
		/// Counts every GameSparkslogin call on this component and is only ever incremented, so the
		/// retry limit counts all calls since the component was created.
		/// </summary>
		int numReconect=0;
		void Start(){
				if (saveAvatar == null) {
						saveAvatar = DefaultAvt;
				}
				if(GetComponentInParent<MapFace>()!=null){
						GetComponentInParent<MapFace> ().SetAvatar ();
				}

		}
	
		/// <summary>
		/// Each branch ends in a login prompt or in afterlogin; the uninitialized branch gets there
		/// through initCallback.
		/// </summary>
		public void	setInit(){
			if (!FB.IsInitialized) {
			// Initialize the Facebook SDK
			FB.Init(initCallback, OnHideUnity);
				}else{
					if(!FB.IsLoggedIn){
						Facebooklogin();
						}else{
						afterlogin();
						}
				}
		}

		private void initCallback() {
				 if (FB.IsInitialized) {
						// Signal an app activation App Event
						FB.ActivateApp();
						// Continue with Facebook SDK
						if(!FB.IsLoggedIn){
								Facebooklogin();
						}else{
								Debug.Log("loginDone");
								afterlogin();
						}
				} else {
						Debug.Log("Failed to Initialize the Facebook SDK");
				}
		}
		/// <summary>
		/// Passed to FB.Init as the hide callback: game time is frozen while a Facebook view covers
		/// the game and restored when the game is shown again.
		/// </summary>
		private void OnHideUnity(bool isGameShown) {
				 if (isGameShown) {
						UnityEngine.Time.timeScale = 1;
				} else {
						UnityEngine.Time.timeScale =0;
				}
		}

	
		void Facebooklogin()
		{
				FB.LogInWithReadPermissions(new List<string>(){"user_friends","user_location"},this.LoginCallback);
				// Set before the result is known, so it stays true even when the login fails.
				Reload =true;
		}


	
		/// <summary>
		/// An error reports failure to MapFace and MenuManager; a result with no error that still
		/// leaves the user logged out matches neither branch and does nothing.
		/// </summary>
		void LoginCallback(ILoginResult result)
		{
				if (result.Error != null) {
						 Debug.Log("Connecting failed");
						 Debug.Log(result.Error);
					 	if(GetComponentInParent<MapFace>()!=null)
						 {
							GetComponentInParent<MapFace>().login_callback(false);
						 }
						 if(MenuManager.instance!=null){
							 MenuManager.instance.LoginCallback(true);
							 MenuManager.instance.CheckIDSpecial();
							 
						 }
				
				} else if (FB.IsLoggedIn){
						
						afterlogin();
						

				}
				
		}
		
		/// <summary>
		/// The friends, picture and GameSparks requests started here are asynchronous, so their
		/// callbacks can finish in any order after this returns.
		/// </summary>
		void afterlogin(){
			if(server_controller.instance!=null){
					server_controller.instance.Login();
			}
				GameSparkslogin();
				// Cleared here and set to 1 by Logout, so it records whether the last action was a
				// logout.
				PlayerPrefs.SetInt("FBlogout",0);
				GetUserInfo ();
				GetFriendsID ();
				Debug.Log ("login success");
				if (MenuManager.instance != null) {
						MenuManager.instance.SetSttLoginFb (false);
				}
				 if(lb!=null){
						if(lb.gameObject.activeInHierarchy){
							 lb.ShowLeaderBoard();
						 }else{
							 lb.initleaderboard();
						 }
						 
					 }
				 // An unset flagFB reads as 0, so the first login on a device grants 400 gems and
				 // then sets the flag; later logins, even after a logout, skip the reward.
				 if(PlayerPrefs.GetInt("flagFB")==0)
				 {
						 game_controller.current.AddGems(400);
						 arritem[2]= 400;
						 PAY_Managaer.instance.PopupSuccess.GetComponent<Result_Pop>().OpenResul(true,arritem);
						if (game_controller.current.sound) {
								SoundBase.Instance.GetComponent<AudioSource> ().PlayOneShot (SoundBase.Instance.Purchasecomplete);
						}
						 PlayerPrefs.SetInt("flagFB",1);
				 }
		}
		void GetFriendsID(){
		
				FB.API("/me/invitable_friends?limit=50", HttpMethod.GET, IdFriendsCallback);
		
		}
	
		/// <summary>
		/// Each invitable friend is added to both lists and to the invite panel, and CountInvite
		/// gates sending invites; a repeated login clears them first, so no friend is listed twice.
		/// </summary>
		void IdFriendsCallback(IGraphResult result) {
				if (result.Error == null) {
						// Each entry must carry id, name and picture.data.url; a missing key makes
						// the dictionary indexer throw and stops the loop.
						var dict = Util.DeserializeScores(result.RawResult);
						if (MenuManager.instance != null) {
								MenuManager.instance.LoginCallback (true);
						}
						listIdFriends.Clear();
						listIdchoose.Clear();
						CountInvite = 0;
						foreach (Transform row in invitePanel.GetComponent<invitePop>().list) {
								Destroy(row.gameObject);
						}
					
						foreach (object dictvalue  in dict) {
								Dictionary<string, object> entry = (Dictionary<string, object>)dictvalue;
								 Dictionary<string, object> picture = (Dictionary<string, object>)entry["picture"];
								 Dictionary<string, object> data = (Dictionary<string, object>)picture["data"];
								listIdFriends.Add(entry["id"].ToString());
								listIdchoose.Add(entry["id"].ToString());
								invitePanel.GetComponent<invitePop>().CreateOBJ(data["url"].ToString(),entry["name"].ToString(),entry["id"].ToString());
								CountInvite++;
						}
			    }

		}
		void GetUserInfo()
		{
			
				FB.API(Util.GetPictureURL("me", 128, 128), HttpMethod.GET, FuntionGetProfilePic);
			
		}
	
		void FuntionGetProfilePic(IGraphResult result)
		{
				if (result.Error == null) {
					// The sprite spans the whole returned texture, with its pivot at the lower
					// left corner.
					saveAvatar=Sprite.Create(result.Texture,new Rect(0, 0, result.Texture.width, result.Texture.height),new Vector2(0,0));
						if(GetComponentInParent<MapFace>()!=null)
						 {
							GetComponentInParent<MapFace>().SetAvatar();
							GetComponentInParent<MapFace>().login_callback(true);
						}else{
								// Without a MapFace parent the menu avatar is updated instead;
								// only the MapFace path also reports the login as successful.
								MenuManager.instance.SetAvatar();
						}
				}
		}

		/// <summary>
		/// Invites every id in listIdchoose in one request; 200 gems are granted only when the
		/// dialog returns no error and was not cancelled.
		/// </summary>
		public void Sentquestest(){
			if(CountInvite>0){
				FB.AppRequest(
						"Great game, Join me now!",
						listIdchoose,
						null,
						null,
					null,
					 null,
					 "Invite Friends",delegate(IAppRequestResult result) {
					 if(result.Error == null && !result.Cancelled){
							game_controller.current.AddGems(200);
					 }
			});

			}
			
			 
		}
		/// <summary>
		/// The default avatar and logged-out state are set on the UI before the SDK logout call.
		/// </summary>
		public void Logout() {
				PlayerPrefs.SetInt("FBlogout",1);
				if(GetComponentInParent<MapFace>()!=null)
				 {
					GetComponentInParent<MapFace>().login_callback(false);
                    GetComponentInParent<MapFace>().SetDefaultAvatar(DefaultAvt);
				 }
				if(MenuManager.instance!=null){
							MenuManager.instance.LoginCallback(false);

						}
				FB.LogOut();

	}
		public void QueryScores()
		{
				FB.API(FB.AppId+"/scores", HttpMethod.GET, ScoresCallback);
		}
	/// <summary>
	/// Posts the level number as the player's Facebook score, which ScoresCallback later compares
	/// with OpenLevel.
	/// </summary>
	public void SetScore(int level) 
	{
					var scoreData = new Dictionary<string,string> {{"score", level.ToString()}};
					FB.API("/me/scores", HttpMethod.POST, delegate(IGraphResult result) {
							Debug.Log("Score submit result: " + result.Error);
					}, scoreData);
		}

	/// <summary>
	/// A friend's entry first gets an avatar with the default sprite, then a second one once its
	/// 50x50 picture arrives; the current user's entry instead syncs progress with OpenLevel.
	/// </summary>
	void ScoresCallback(IGraphResult result) {
						if (result.Error == null)
						{
							int numIndex=0;
							var dict = Util.DeserializeScores(result.RawResult);
											foreach( object dictvalue  in dict) {
													Dictionary<string, object> entry = (Dictionary<string, object>)dictvalue;
													Dictionary<string, object> user = (Dictionary<string, object>)entry["user"];
													if(user["id"].ToString()!=AccessToken.CurrentAccessToken.UserId){
						
															GetComponentInParent<MapFace>().createFriendsAvt(DefaultAvt,int.Parse(entry["score"].ToString()));
													}else{
						
															myScore = int.Parse(entry["score"].ToString());
						
														// A lower remote score is replaced by OpenLevel; a
														// higher one marks local levels as played.
														if(myScore<PlayerPrefs.GetInt("OpenLevel")){
								
																SetScore(PlayerPrefs.GetInt("OpenLevel"));
						
														}else if(myScore>PlayerPrefs.GetInt("OpenLevel")){
							
																// Example: myScore 25 runs j from 0 to 23, storing
																// 10 in each Score key that reads 0, and setting
																// gate1 at j 9 and gate2 at j 19.
																for (int j=0;j<myScore-1;j++){
																			if(PlayerPrefs.GetInt("Score"+j)==0){
																					PlayerPrefs.SetInt("Score"+j,10);
									
															}
																			if((j+1)%10==0){
																					PlayerPrefs.SetInt("gate"+(1+j/10),1);
															}
															}
						
														}
						
												}
						
													// Only the first three entries get a slot; later ids
													// never match LB_ID, so their pictures go only to
													// avatars.
													if(numIndex<3){
						
															 LB_ID[numIndex]=user["id"].ToString();
															 numIndex++;
												}
													// The lambda captures this iteration's entry and
													// user, so results arriving out of order still
													// update the right slot.
													FB.API(Util.GetPictureURL(user["id"].ToString(), 50, 50), HttpMethod.GET,delegate(IGraphResult pictureResult){
															if (pictureResult.Error == null)
												{
														for(int i=0;i<3;i++){
																if(user["id"].ToString()==LB_ID[i]){
																		LB_Image[i].sprite =Sprite.Create(pictureResult.Texture,new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),new Vector2(0,0));
															}
												}
						
						
														if(user["id"].ToString()!=AccessToken.CurrentAccessToken.UserId){
																GetComponentInParent<MapFace>().createFriendsAvt(Sprite.Create(pictureResult.Texture,new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),new Vector2(0,0)),int.Parse(entry["score"].ToString()));
														}
												}
												});
									}

						}
		}
	void ReloadMap()
    {
			 Debug.Log("Reload Map");
			game_controller.current.LoadScene("Map");
    }
		/// <summary>
		/// Requests only the friends permission and passes no callback, so afterlogin is not run
		/// from here.
		/// </summary>
		public void LoginRead(){
				FB.LogInWithReadPermissions(new List<string>(){"user_friends"});
		}
		public void shareGame(){
				if (FB.IsLoggedIn) {
						FB.ShareLink(
							new Uri("https://play.google.com/store/apps/details?id="+Application.identifier),
								"Panda Bubble",
								"A Great Puzzle Game By Example Studio For Free on Mobile!",
						new Uri("http://studio.example/more_game/images/panda_share.jpg"),
								ShareCallBack);
				}else{
						setInit();
				}
	}
	/// <summary>
	/// Checks run in order: cancel, then error, then a non-empty raw result counts as a share; an
	/// empty raw result with no error logs nothing and grants nothing.
	/// </summary>
	public void ShareCallBack(IShareResult result) {
				if (result.Cancelled) {
						Debug.Log("Share Cancelled");
				}else if (!string.IsNullOrEmpty(result.Error)) {
						Debug.Log("Error on Share!");
				}else if (!string.IsNullOrEmpty(result.RawResult)) {
						Debug.Log("Success on share");
						ConfigManager.instance.TimesShareFb++;
						ConfigManager.instance.CheckMissionShareFB ();
						if(dailyGift!=null){
								// The share also counts toward the daily gift when one is
								// assigned.
								dailyGift.Share ();
						}
				}
	}
	public void likepage(){
					Application.OpenURL("https://www.facebook.com/studio.example");
	}
		public void JoinGroup(){
				// If the app link opens the Facebook app, the game loses focus and the web group
				// page is not opened; if the game keeps it for one second, the web page opens instead.
				Application.OpenURL("fb://group/YOUR_GROUP_ID");
				Invoke("OpenGroupPage", 1f);
		}
		void OpenGroupPage(){
					Application.OpenURL("https://www.facebook.com/groups/YOUR_GROUP_ID");
		}
		void OnApplicationFocus(bool focus){
				if (!focus) {
					CancelInvoke("OpenGroupPage");
				}
		}
		/*GameSparks*/
  public void GameSparkslogin()
    {
			// Incremented before the login check, so calls made while logged out still count
			// toward the retry limit.
			numReconect++;
      if (FB.IsLoggedIn)
            {
                   new GameSparks.Api.Requests.FacebookConnectRequest().SetAccessToken(AccessToken.CurrentAccessToken.TokenString).Send((response) => {

                        if (response.HasErrors)
                            {
                                 Debug.Log("Something failed with connecting with Facebook");
																	// Example: a fresh component makes calls 1 through
																	// 5; the fifth failure sees numReconect 5 and stops.
																	if(numReconect<5){
																			GameSparkslogin();
																	}
                            }else{

                                 Debug.Log("Connecting GameSparks successful "+numReconect);
								 // Current progress is posted right after connecting; the friend
								 // leaderboard is then loaded only where MenuManager is absent.
								 PostScores(game_controller.current.HighScore(), game_controller.current.get_level_active(), game_controller.current.HighStar(), PlayerPrefs.GetString("myCountry", string.Empty));
								if(MenuManager.instance==null){
									GetFriendLeaderboard ();					
								}

								  }
                    });
           }
      }

    /// <summary>
    /// Sends three separate events whose responses are only logged; none waits for another, so the
    /// server can receive them in any order.
    /// </summary>
    public void PostScores(int score, int level, int star, string country)
    {
		new GameSparks.Api.Requests.LogEventRequest().SetEventKey("SUBMIT_SCORE").SetEventAttribute("SCORE", score).Send((response) =>
                    {
                        if (response.HasErrors)
                            Debug.Log("Failed");
                        else
                            Debug.Log("Successful");

                    });
		new GameSparks.Api.Requests.LogEventRequest().SetEventKey("SUBMIT_STAR").SetEventAttribute("STAR", star).Send((response) =>
                    {
                        if (response.HasErrors)
                            Debug.Log("Failed");
                        else
                            Debug.Log("Successful");

                    });
        new GameSparks.Api.Requests.LogEventRequest().SetEventKey("SUBMIT_LEVEL").SetEventAttribute("LEVEL", level).
            SetEventAttribute("COUNTRY", country).Send((response) =>
                    {
                        if (response.HasErrors)
                            Debug.Log("Failed");
                        else
                            Debug.Log("Successful");

                    });
    }

  public void GetFriendLeaderboard()
        {
			  // Shared by every picture callback below and advanced as pictures arrive, so slots
			  // follow response order rather than leaderboard rank; at most three entries pass the
			  // check.
			  int numb_entry=0;
			Debug.Log("GetFriendLederboard");

            new SocialLeaderboardDataRequest().SetEntryCount(3).SetLeaderboardShortCode("LEADERBOARD")
                .Send((response) =>
                {
                    if (!response.HasErrors)
                    {
                        Debug.Log("Found Leaderboard Data...");
					foreach (GameSparks.Api.Responses.LeaderboardDataResponse._LeaderboardData entry in response.Data)
                        {
						FB.API( Util.GetPictureURL(entry.ExternalIds.GetString("FB"),50,50), HttpMethod.GET,delegate(IGraphResult pictureResult){
						if (pictureResult.Error == null)
						{
								try{
										if(numb_entry< 3&&LB_Image[numb_entry]!=null){
												// Overwrites the field with this entry's level; for
												// other players it becomes the score shown on their
												// avatar.
												myScore=(int)entry.GetNumberValue("MAX-LEVEL").Value;
				                       
												if (entry.ExternalIds.GetString("FB") == AccessToken.CurrentAccessToken.UserId)
												{
														Debug.Log("levelData: "+myScore+"myLevel: "+PlayerPrefs.GetInt("OpenLevel"));
														if (myScore < PlayerPrefs.GetInt("OpenLevel"))
														{
																Debug.Log("postScoreInMap");
							
																PostScores(game_controller.current.HighScore(), game_controller.current.get_level_active(), game_controller.current.HighStar(), PlayerPrefs.GetString("myCountry", string.Empty));
							
														}else if (myScore > PlayerPrefs.GetInt("OpenLevel")){
				
																// This loop runs through myScore itself: with 25 it
																// covers j from 0 to 24 and sets gates 1 and 2.
																for (int j=0;j<myScore;j++){
																			if(PlayerPrefs.GetInt("Score"+j)==0){
																					PlayerPrefs.SetInt("Score"+j,10);
									
															}
																			if((j+1)%10==0){
																					PlayerPrefs.SetInt("gate"+(1+j/10),1);
															}
															}
				
				
							
															 // Reloads only after an interactive login in this
															 // component and only on the scene named map, so the
															 // newly marked levels appear.
															 if (Reload==true && Application.loadedLevelName == "map")
															 {
																		ReloadMap();
														 }
				
														}
														// Only the current user's picture reaches LB_Image;
														// other entries become MapFace avatars.
														if(LB_Image[numb_entry]!=null){
																LB_Image[numb_entry].sprite =Sprite.Create(pictureResult.Texture,new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),new Vector2(0,0));
												}
												}else if(GetComponentInParent<MapFace>()!=null){
															GetComponentInParent<MapFace>().createFriendsAvt(Sprite.Create(pictureResult.Texture,new Rect(0, 0, pictureResult.Texture.width, pictureResult.Texture.height),new Vector2(0,0)),myScore);
									}
				
				
							
												numb_entry++;
					}
										}catch(Exception ex){
												// Any exception here, such as an index past the end
												// of LB_Image, is logged; when it is thrown before
												// the increment, the entry does not take a slot.
												Debug.Log(ex.Message);
										}			
						}});
                    }
                        }else
                    {
                        Debug.Log("Error Retrieving Leaderboard Data...");
                    }
                });
      
    }
				
}
