/*
 * Posts a localized promotional message with store links to Twitter or Facebook and reports the
 * outcome to the Cinfo component on the object tagged "info". Awake registers handlers on both
 * plugins and starts them, and the init handlers set static sign-in flags when a session already
 * exists. TwittPost and FacePost either post at once or sign in first through a one-shot listener
 * that posts and then detaches itself. postType picks the content: 0 sends a fixed text with image
 * index 6, and any other value sends sngMassage with image sngImgID.
 */
using UnityEngine;
using System.Collections.Generic; //Dictionary
using UnionAssets.FLE;


public class SocialTestScript : MonoBehaviour {
	
	/// <summary>
	/// Set in Awake as getLang() minus one and used to index titleNameLangArr, so getLang() 2 gives
	/// index 1, the second title; values outside 1 to 5 fall outside the array.
	/// </summary>
	int languageVal;
	string[] titleNameLangArr = {"Baseball Kings 2015","내일은 야구왕 2015","がんばれ、野球王 2015","全民棒球王 2015","Baseball Kings 2015"};
	string androidAddress = "Android: https://app.example/android";
	string iosAddress = "Apple: https://app.example/ios";
	public Texture2D ImageToShare = null;
	public int postType = 0;
	
	/// <summary>
	/// These flags are static, so they are shared by every instance, and nothing here ever sets
	/// them back to false.
	/// </summary>
	private static bool IsFacebookAuthed = false;
	private static bool IsTwittAuthed = false;
	
	/// <summary>
	/// Read only by OnPostFailed, which passes it to sngFail.
	/// </summary>
	public int kind = -1;
	public string sngMassage = null;
	/// <summary>
	/// When postType is not 0, this indexes shareImgs for Twitter and imgNames for Facebook.
	/// </summary>
	public int sngImgID;
	private string[] imgNames = {"sng_0.png","sng_1.png","sng_2.png","sng_3.png","sng_4.png","sng_5.png","icon_240.png"};
	/// <summary>
	/// Index 6 is read when postType is 0, so it needs at least seven entries.
	/// </summary>
	public Texture2D[] shareImgs;
	
	static string TWITTER_CONSUMER_KEY = "YOUR_TWITTER_CONSUMER_KEY";
	static string TWITTER_CONSUMER_SECRET = "YOUR_TWITTER_CONSUMER_SECRET";


	
	/// <summary>
	/// Listeners are added before each Init call so the init events raised afterwards reach a
	/// handler.
	/// </summary>
	void Awake() {
		languageVal = CgameData.instance.getLang()-1;
		SPFacebook.instance.addEventListener("facebook_inited", OnFacebookInit);
		SPFacebook.instance.addEventListener("authentication_succeeded", OnFacebookAuth);
		SPFacebook.instance.addEventListener("authentication_failed", OnPostFailed);
		SPFacebook.instance.addEventListener("user_data_failed_to_load", OnPostFailed);
		SPFacebook.instance.addEventListener("post_succeeded", OnPost_facebook);
		SPFacebook.instance.addEventListener("post_failed", OnPostFailed);
		
		
		SPFacebook.instance.Init();		
		
		SPTwitter.instance.addEventListener("twitter_inited", OnTwittInit);
		SPTwitter.instance.addEventListener("authentication_succeeded", OnTwittAuth);
		SPTwitter.instance.addEventListener("authentication_failed", OnPostFailed);
		SPTwitter.instance.addEventListener("post_succeeded", OnPost_twitter);
		SPTwitter.instance.addEventListener("post_failed", OnPostFailed);
		
		
		SPTwitter.instance.Init(TWITTER_CONSUMER_KEY, TWITTER_CONSUMER_SECRET);
	}
	
	/// <summary>
	/// The one-shot post listeners are not listed here because they remove themselves after
	/// running.
	/// </summary>
	public void removeListener(){
		SPFacebook.instance.removeEventListener("facebook_inited", OnFacebookInit);
		SPFacebook.instance.removeEventListener("authentication_succeeded", OnFacebookAuth);
		SPFacebook.instance.removeEventListener("authentication_failed", OnPostFailed);
		SPFacebook.instance.removeEventListener("user_data_failed_to_load", OnPostFailed);
		SPFacebook.instance.removeEventListener("post_succeeded", OnPost_facebook);
		SPFacebook.instance.removeEventListener("post_failed", OnPostFailed);
		
		SPTwitter.instance.removeEventListener("twitter_inited", OnTwittInit);
		SPTwitter.instance.removeEventListener("authentication_succeeded", OnTwittAuth);
		SPTwitter.instance.removeEventListener("authentication_failed", OnPostFailed);
		SPTwitter.instance.removeEventListener("post_succeeded", OnPost_twitter);
		SPTwitter.instance.removeEventListener("post_failed", OnPostFailed);
		
	}
	
	
	/// <summary>
	/// Treats an existing Twitter session as signed in, so TwittPost skips authentication.
	/// </summary>
	void OnTwittInit() {
		if(SPTwitter.instance.IsAuthed) {
			OnTwittAuth();
		}
	}
	
	void OnTwittAuth() {
		IsTwittAuthed = true;
	}
	
	
	void OnFacebookInit() {
		if(SPFacebook.instance.IsLoggedIn) {
			OnFacebookAuth();
		}
	}
	
	void OnFacebookAuth() {
		IsFacebookAuthed = true;
	}
	
	
	/// <summary>
	/// The second argument tells sngSuccess which network: 0 for Facebook, 1 for Twitter.
	/// </summary>
	private void OnPost_facebook() {//확인후 메세지 보내기
		GameObject info = GameObject.FindGameObjectWithTag("info");
		Cinfo cinfo = info.GetComponent<Cinfo>();
		cinfo.sngSuccess(postType, 0);
	}
	
	
	private void OnPost_twitter() {
		GameObject info = GameObject.FindGameObjectWithTag("info");
		Cinfo cinfo = info.GetComponent<Cinfo>();
		cinfo.sngSuccess(postType, 1);
	}
	
	/// <summary>
	/// Sign-in failures, user data failures and post failures from both networks all land here.
	/// </summary>
	private void OnPostFailed() {
		GameObject info = GameObject.FindGameObjectWithTag("info");
		Cinfo cinfo = info.GetComponent<Cinfo>();
		cinfo.sngFail(postType,kind);
	}
	
	
	
	#region Posts
	/****************
	*  twitter typetest
	****************/
	public void TwittPost() {
		// Without a session, the post is deferred to onTwittPost, which runs on
		// authentication_succeeded.
		if(!IsTwittAuthed) {
			SPTwitter.instance.addEventListener("authentication_succeeded", onTwittPost);
			SPTwitter.instance.AuthenticateUser();
		} else {
			twitterSendData();
		}
	}
	
	void onTwittPost() {
		// Detaches first, so a later sign-in does not send the post a second time.
		SPTwitter.instance.removeEventListener("authentication_succeeded", onTwittPost);
		twitterSendData();
	}
	
	void twitterSendData(){
		if(postType == 0){
			// Lines are joined with newlines: the title, the language text sng_pop[4], then the
			// Android and iOS links.
			string message = titleNameLangArr[languageVal] + "\n" + CgameData.instance.gameLanguage.sng_pop[4] + "\n" + androidAddress + "\n" + iosAddress;
			SPTwitter.instance.Post(message, shareImgs[6]);
		}else{
			string message = titleNameLangArr[languageVal] + "\n" + sngMassage + "\n" + androidAddress + "\n" + iosAddress;
			SPTwitter.instance.Post(message, shareImgs[sngImgID]);
		}
	}
	
	
	/****************
	*  facebook typetest
	****************/
	public void FacePost() {
		if(!IsFacebookAuthed) {
			SPFacebook.instance.addEventListener("authentication_succeeded", onFacePost);
			// Requests the publish_actions permission, which the feed post below relies on.
			SPFacebook.instance.Login("publish_actions");
		} else {
			BackgroundFeed();
		}
	}
	
	
	void onFacePost() {
		SPFacebook.instance.removeEventListener("authentication_succeeded", onFacePost);
		BackgroundFeed();
		
		
	}

	
	/// <summary>
	/// Posts through FB.API rather than the plugin, so the outcome comes from the callback below
	/// and not from the post_succeeded or post_failed events.
	/// </summary>
	void BackgroundFeed() {
		if(postType == 0){
			
			var parameters = new Dictionary<string, string>();
			// The message holds only the two store links; the title and text travel as name and
			// description.
			parameters.Add("message", androidAddress + "\n" + iosAddress);
			parameters.Add("link", "https://page.example/baseball-kings");
			parameters.Add("name", titleNameLangArr[languageVal]);
			parameters.Add("picture", "http://images.example/social/" + imgNames[6]);
			parameters.Add("description", CgameData.instance.gameLanguage.sng_pop[4]);
			
			FB.API("me/feed", Facebook.HttpMethod.POST, (FBResult result) =>
			    {
				// A non-null Error counts as failure; anything else counts as success.
				if (result.Error != null)
				{
					OnPostFailed();
				}
				else
				{
					OnPost_facebook();
				}
			}, parameters);
		}else{
			
			
			var parameters = new Dictionary<string, string>();
			parameters.Add("message", androidAddress + "\n" + iosAddress);
			parameters.Add("link", "https://page.example/baseball-kings");
			parameters.Add("name", titleNameLangArr[languageVal]);
			// The image is chosen by file name from imgNames, not by the textures in shareImgs.
			parameters.Add("picture", "http://images.example/social/" + imgNames[sngImgID]);
			parameters.Add("description", sngMassage);
			
			FB.API("me/feed", Facebook.HttpMethod.POST, (FBResult result) =>
			    {
				if (result.Error != null)
				{
					OnPostFailed();
				}
				else
				{
					OnPost_facebook();
				}
			}, parameters);
		}
	}
	#endregion
}
