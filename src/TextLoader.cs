/*
 * Fills this object's UILabel from TextResManager using text_id, skipping null or empty ids.
 */
using UnityEngine;

public class TextLoader : MonoBehaviour 
{
	public string text_id;
	
	void Start () 
	{
		if (text_id != null && text_id.Length >= 1)
		{
			UILabel label = GetComponent<UILabel>();
			label.text = TextResManager.instance.Get(text_id);
		}
	}
}
