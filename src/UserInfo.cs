/*
 * Holds a user's game and Weibo profile fields, and renders the id, Weibo id, name and
 * registration flag either as one ampersand-joined string or as a four-item list in that same
 * order.
 */
using System.Collections.Generic;
using System.Text;

public class UserInfo : UnityEngine.MonoBehaviour 
{
	public string userId;
	public string userName;
	public bool isRegister;
	
	public string weiboId;
	public string weiboName;
	public string weiboProfileUrl;
	public int weiboFriendsCnt;
	public List<string> weiboFriendsIds;
	public string weiboFriendsIdsStr;	// For saving weiboFriendsIds to PlayerPrefs as string.
	
	public int gameTotalUser;
	public bool userRankUpdateFlag;
	
	public UserInfo()
	{
		
	}
	
	public override string ToString()
	{
		StringBuilder sb = new StringBuilder();
		
		sb.AppendFormat("userId = {0}", userId);
		sb.AppendFormat("&weiboId={0}", weiboId);
		sb.AppendFormat("&userName={0}", userName);
		// Yields for example userId = 7&weiboId=w&userName=n&isRegister=False; only the first pair
		// has spaces around the equals sign.
		sb.AppendFormat("&isRegister={0}", isRegister.ToString());
		
		return sb.ToString();
	}
	
	public List<string> ToList()
	{
		List<string> returnList = new List<string>();
		returnList.Add(userId);
		returnList.Add(weiboId);
		returnList.Add(userName);
		returnList.Add(isRegister.ToString());
		
		return returnList;
	}
}
