using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Schedules local reminders through a native Android class; every iPhone branch here is empty, so
/// on iOS nothing is scheduled or cancelled.
/// </summary>
public class Notification : MonoBehaviour {
	public class NotificationItem{
		public string key = String.Empty;
		public string content = String.Empty;
		public int timeInterval;

		public Dictionary<string, object> ToDictionary(){
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict.Add("key", key);
			dict.Add("content", content);
			dict.Add("timeInterval", timeInterval);
			return dict;
		}
	}
	private bool notiFrag;
	private int notiIndex = 1;

	/// <summary>
	/// add notification.
	/// </summary>
	/// <param name="message">Message.</param>
	public static void addNotification(string message, int hour){
		DateTime currentTime = DateTime.Now;
		DateTime sendTime;
		// If today's target hour has not come yet, fire today at that hour; otherwise tomorrow. At
		// 14:30 with hour 12, the send time is tomorrow 12:00, 77400 seconds away.
		if(currentTime.Hour < hour){
			sendTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day);
		}else{
			sendTime = new DateTime(currentTime.Year, currentTime.Month, currentTime.Day).AddDays(1);
		}
		sendTime = sendTime.AddHours(hour);
		int timeInterval = (int)(sendTime - currentTime).TotalSeconds;


		Debug.Log("yxx====>addNotification: timeInterval = " + timeInterval);

		if(Application.platform == RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.example.notitest.NotificationMainActivity");
			// Sent with an empty title and fixed index 2, so it stays apart from the low-energy
			// alarm, which uses index 1.
			jc.CallStatic("noti", new object[]{String.Empty, message, timeInterval, 2}); 
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){

		}
	}

	void OnEnable(){
	}

	public void alertMessageSend(string alertTitle, string alertMessage, int alertTime, int notiIndex){
		if(Application.platform == RuntimePlatform.Android){
			AndroidJavaClass jc = new AndroidJavaClass("com.example.notitest.NotificationMainActivity");
			jc.CallStatic("noti", new object[]{alertTitle, alertMessage, alertTime, notiIndex}); 
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start () {
		notiFrag = false;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update () {
		if(Application.platform == RuntimePlatform.Android) {
			// notiFrag keeps this from firing every frame: the pending alarm is cancelled once per
			// run of low crayons, and a pause or quit clears the flag again.
			if(notiFrag == false && UserData.Instance.baseData.crayonNum < 5){
				notiFrag = true;
				Debug.Log("yxx ====>alarmCancel: notiIndex = " + notiIndex);
				AndroidJavaClass jc = new AndroidJavaClass("com.example.notitest.NotificationMainActivity");
				// notiIndex starts at 1, the low-energy alarm's index, so a pending alarm from an
				// earlier run is cancelled too.
				jc.CallStatic("alarmCancel", notiIndex); 	
			}
		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
		}
	}	

	/// <summary>
	/// register alert.
	/// </summary>
	private void RegistAlram() {
		if(Application.platform == RuntimePlatform.Android) {
			Debug.Log("Alert Send!!  "); //note log

			if(UserData.Instance.baseData.crayonNum < 5){
				notiIndex = 1;
				notiFrag = true;
				
				// Five minutes per missing crayon up to 5. With 2 crayons, (5 - 2) * 5 * 60 = 900
				// seconds.
				int curTime = (5 - UserData.Instance.baseData.crayonNum) * 5 * 60;
				
				if(isAlramLimitTimeCheck()) {
					Debug.Log("Alert Send!!"); //note log
					
					string alertMessage = "小新活力十足，继续开始冒险吧";
					string alertTitle = "蜡笔小新大冒险";
					
					alertMessageSend(alertTitle, alertMessage, curTime, notiIndex);
				}
				Debug.Log(" pause alert====>alarmIndex = " + notiIndex);
			}

		}else if(Application.platform == RuntimePlatform.IPhonePlayer){
			//do nothing
		}
	}
	
	/// <summary>
	/// Determines whether this alarm check.
	/// </summary>
	/// <returns><c>true</c> if this instance is alram limit time check; otherwise, <c>false</c>.</returns>
	bool isAlramLimitTimeCheck() {
		return true;
	}
	
	/// <summary>
	/// Ons the application quit.
	/// </summary>
	void OnApplicationQuit() {
		Debug.Log("OnApplicationQuit " + notiFrag);
		// RegistAlram needs notiFrag set, and it is set only while crayons are below 5 (in Update
		// or an earlier RegistAlram), so quitting with 5 or more crayons registers nothing.
		if(notiFrag) {
				notiFrag = false;
				RegistAlram();
			}
	}
	
	/// <summary>
	/// Raises the application pause event.
	/// </summary>
	/// <param name="pause">If set to <c>true</c> pause.</param>
	void OnApplicationPause(bool pause) {
		Debug.Log("OnApplicationPause: " + pause);
		// Clearing notiFrag before registering means a second pause event cannot register the same
		// alarm twice.
		if(pause && notiFrag) {
			notiFrag = false;
			Debug.Log("OffApplication");
			RegistAlram();
		}
		else {
			Debug.Log("OnApplication");
		}

		if(pause){
			// Every pause also queues the fixed next-noon reminder, whatever the crayon count.
			addNotification("好久没来找小新玩了，继续开始冒险吧", 12);
		}else{
			notiFrag = false;
		}
	}

	/// <summary>
	/// Lets other code trigger the pause path by hand; exceptions are logged and swallowed so a
	/// native failure cannot break the caller.
	/// </summary>
	public void OnAppQuitOrPause(){
		try{
			OnApplicationPause(true);
		}catch(Exception error){
			Debug.LogError("error: " + error.Message);
		}
	}
}
