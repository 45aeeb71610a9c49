/*
 * String-backed value type for payment channel names. It converts implicitly to and from string,
 * so PLog's builders can insert it with String.Replace.
 */
using UnityEngine;


public struct PayWay {
	private string str;
	public PayWay(string value)
    {
        str = value;
	}
	public static string BAIDU = "baidu";
	public static string APPSTORE = "appstore";
    public static string IOS = "ios_diamond";
    public static string DISCOUNT = "discount_store";
	#region Operator
	public override string ToString () {
		return str;
	}
	public static implicit operator string (PayWay id) {
		return id.ToString();
	}
	public static implicit operator PayWay (string id) {
		return new PayWay(id);
	}
	#endregion
}
