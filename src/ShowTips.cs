using System;
using UnityEngine;

public class ShowTips : MonoBehaviour
{
	public int tip_count = 4;
	private UILabel textHint;
	
	// Use this for initialization
	void Start ()
	{
		textHint = GetComponent<UILabel>();
		// For convenience, give it empty.
		textHint.text = string.Empty;
		// Tip keys are the strings "1" to tip_count.
		textHint.text = LoadHint();
	}

	// Randomly load the text message.
	private string LoadHint()
	{
		// The max of Random.Range with ints is exclusive, so adding 1 makes tip_count reachable.
		int index = UnityEngine.Random.Range(1, tip_count + 1);
		return TextResManager.instance.Get(index.ToString());
	}
}
