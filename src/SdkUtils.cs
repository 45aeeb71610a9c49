/*
 * Bridges the game to the Android host activity: each public call fetches the current Unity
 * activity through UnityPlayer and invokes a named Java method on it, passing one argument in an
 * object array. Login state is read through to UserData, while the auth token is assembled from
 * three PlayerPrefs entries into a JSON string that the user-info, friends and logout calls pass
 * along. A single instance registers itself in Awake and is exposed through the static Instance
 * property, so callers must wait until that component has awoken. The Java bridge objects are
 * disposed as each method returns.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class SdkUtils : MonoBehaviour {
    /// <summary>
    /// Holds the component that last ran Awake; stays null until one has.
    /// </summary>
    private static SdkUtils instance;

    /// <summary>
    /// Private so other code cannot construct it with new; Unity still creates the component when
    /// it is added to a GameObject.
    /// </summary>
    private SdkUtils() {
    }


    /// <summary>
    /// Returns the cached component without creating one, so a call before Awake gets null.
    /// </summary>
    public static SdkUtils Instance {
        get {
            return instance;
        }
    }

    private bool isLoginWeibo;
    /// <summary>
    /// The backing field is only a copy; the getter refreshes it from UserData on every read, so
    /// UserData stays the source of truth.
    /// </summary>
    public bool IsLoginWeibo {
        get {
            isLoginWeibo = UserData.Instance.baseData.isWeiboLogin;
            return isLoginWeibo;
        }

        // Writing updates both the local copy and UserData, so the next read returns the same
        // value.
        set {
            isLoginWeibo = value;
            UserData.Instance.baseData.isWeiboLogin = isLoginWeibo;
        }
    }

    /// <summary>
    /// Recomputed on every read of IsTokenExpired; its previous value is never consulted.
    /// </summary>
    private bool isTokenExpired;
    public bool IsTokenExpired {
        get {
            // Converts local time to UTC ticks, subtracts the tick count of the Unix epoch and
            // divides by ten million ticks per second, giving Unix seconds.
            long timeNow = ((DateTime.Now.ToUniversalTime().Ticks - 621355968000000000) / 10000000);
            // A missing or non-numeric saved value reads as 0, so the token counts as expired.
            long timeExpire;
            long.TryParse(PlayerPrefs.GetString("sina_expiresIn"), out timeExpire);
            GlobalFunctions.Log("yxx====>timeExpire:" + timeExpire.ToString());
            GlobalFunctions.Log("yxx====>timeNow:" + timeNow.ToString());
            
            // Expired once more than 2592000 seconds (30 days) have passed since the saved value:
            // saved 1000 and now 2593001 gives 2592001, so true, while a gap of exactly 2592000
            // still counts as valid.
            if ((timeNow - timeExpire) > 2592000)
                isTokenExpired = true;
            else
                isTokenExpired = false;

            return isTokenExpired;
        }
    }

    /// <summary>
    /// Cached JSON form of the saved auth data; null means it is built again from PlayerPrefs on
    /// the next read.
    /// </summary>
    private string mSinaOnAuthToken;
    public string SinaOnAuthToken {
        get {
            // Built once and then reused, so later changes to the PlayerPrefs entries are not seen
            // until the setter assigns null or a new string.
            if (mSinaOnAuthToken == null) {
                string accessToken;
                string uid;
                string expires;
                accessToken = PlayerPrefs.GetString("sina_accessToken");
                uid = PlayerPrefs.GetString("sina_weiboUid");
                expires = PlayerPrefs.GetString("sina_expiresIn");
                Dictionary<string, object> dict = new Dictionary<string, object>();
                dict.Add("sina_accessToken", accessToken);
                dict.Add("sina_weiboUid", uid);
                dict.Add("sina_expiresIn", expires);

                // Serializes the three entries as one JSON object keyed sina_accessToken,
                // sina_weiboUid and sina_expiresIn; this string is what the user-info, friends and
                // logout calls send to Java.
                mSinaOnAuthToken = MiniJSON.Json.Serialize(dict);
            }
            return mSinaOnAuthToken;
        }
        set {
            mSinaOnAuthToken = value;
        }
    }


    /// <summary>
    /// Registers this component as the shared instance; a second SdkUtils in the scene would
    /// replace the first.
    /// </summary>
    void Awake() {
        instance = this;
    }

    void Start() {
    }

    /// <summary>
    /// Every bridge method below follows this pattern: look up the static currentActivity on
    /// UnityPlayer, then call the named Java method on it; the using declarations dispose both
    /// bridge objects when the method returns.
    /// </summary>
    public void AdvertInit() {
        Debug.LogError("adverint2");
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("DKAdvertInit", new object[]{ "advertInit" });
    }

    public void StartZBS() {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("StartZBS", new object[]{ "StartZBS" });
    }

    public void ShowZBSRank() {
		using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("StartZBSEasy", new object[]{ "StartZBSEasy" });
    }

	public void StartZBSEasy(){
		using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("ShowRank", new object[]{ "ShowRank" });
	}

    /// <summary>
    /// The score is passed as its decimal string, so the Java side receives a String rather than an
    /// int.
    /// </summary>
    public void UpZBSScore(int score) {
		using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
		jo.Call("UpScore", new object[]{ score.ToString() });
    }
		
    public void SinaWeiboOnAuth() {
		using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                
		// Passes a fixed string rather than any saved token data.
		jo.Call("SinaWeiboOnAuth", new object[]{ "test" });
    }

    public void SinaGetUsersInfo() {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        // Sends the JSON from SinaOnAuthToken, which is built from PlayerPrefs on first use.
        jo.Call("SinaGetUsersInfo", new object[]{ SinaOnAuthToken });
    }

    public void SinaGetFriendsInfo() {
        using AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        using AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
        jo.Call("SinaGetFriendsInfo", new object[]{ SinaOnAuthToken });
    }

    /// <summary>
    /// Same bridge call written with using blocks; each object is disposed when its block ends, the
    /// activity before the class.
    /// </summary>
    public void SinaOnLogout() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("SinaOnLogout", new object[]{ SinaOnAuthToken });
            }
        }
    }

    /// <summary>
    /// Each share method forwards the caller's string unchanged as the single argument.
    /// </summary>
    public void WeixinMessageShare(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("WeixinMessageShare", new object[]{ message });
            }
        }
    }

    public void InitAdvert(string message) {
    }
        
    public void WeixinShareMessageToFriend(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("WeixinShareMessageToFriend", new object[]{ message });
            }
        }
    }

    public void WeixinAppShare(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("WeixinAppShare", new object[]{ message });
            }
        }
    }

    public void WeixinShareAppToFriend(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("WeixinShareAppToFriend", new object[]{ message });
            }
        }
    }

    public void WeixinImageShare(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("WeixinImageShare", new object[]{ message });
            }
        }
    }

    public void WeixinImageShareToFriend(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                // The Java method called here is WeixinShareImageToFriend, whose word order
                // differs from this method's name.
                jo.Call("WeixinShareImageToFriend", new object[]{ message });
            }
        }
    }

    public void WeixinWebPageShare(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("WeixinWebPageShare", new object[]{ message });
            }
        }
    }

    public void WeixinShareWebPageToFriend(string message) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("WeixinShareWebPageToFriend", new object[]{ message });
            }
        }
    }

    // Unity exit.
    public void ShinQuitGame() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("ShinActivityFinish", new object[]{ "QuitGame" });
            }
        }
    }


    /// SDK pack reporting.
    public void ShinSetTDGAAccount() {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                // Sends the current userId from UserData as the account, so UserData must be
                // loaded before this is called.
                jo.Call("SetShinTDGAAccount", new object[]{ UserData.Instance.baseData.userId });
            }
        }
    }

    // SDK pack reporting
    /// missionId: Misson ID
    public void ShinTDGAMissionOnBegin(string missionId) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("ShinTDGAMissionOnBegin", new object[]{ missionId });
            }
        }
    }

    // Reporting sdk package.
    /// missionId: Misson ID.
    public void ShinTDGAMissionOnCompleted(string missionId) {
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity")) {
                jo.Call("ShinTDGAMissionOnCompleted", new object[]{ missionId });
            }
        }
    }
}
