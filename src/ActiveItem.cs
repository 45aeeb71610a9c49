/*
 * Shows one activity row: its name with a completion count, the points each completion gives, and
 * a button sprite that switches to a finished look once a daily cap is reached. Refresh(type,
 * step) must run first; it pulls progress from the parent ActiveUI, and the button then either
 * alerts or asks that ActiveUI to open the row's step.
 */
using UnityEngine;

public class ActiveItem : MonoBehaviour {

	[SerializeField]
	UILabel nameLabel;
	[SerializeField]
	UILabel perLabel;
	[SerializeField]
	GameObject goBtn;
	[SerializeField]
	UISprite btnSpr;
	private ActiveStep aStep = ActiveStep.NONE;
	private ActiveType aType= ActiveType.NONE;
	[HideInInspector]
	public int currPrograss;
	[HideInInspector]
	public int needProgress = int.MaxValue;
	private bool isFinish= false;

	void Start () {
		UIEventListener.Get(goBtn).onClick += delegate(GameObject go) {
			if(isFinish){
				GameAlert.Show("已达今日最大次数");
				return;
			}
			ActiveUI active = NGUITools.FindInParents<ActiveUI>(this.gameObject);
			if(active != null){
				active.GoUIStep(aStep);
			}
		};
	}
	/// <summary>
	/// Refresh this instance.
	/// </summary>
	public void Refresh(){
		// Does nothing until a type has been set by the two-argument overload.
		if(aType != ActiveType.NONE){
			Refresh(aType, aStep);
		}
	}
	/// <summary>
	/// Refresh the specified _type and _step.
	/// </summary>
	/// <param name="_type">_type.</param>
	/// <param name="_step">_step.</param>
	public void Refresh(ActiveType _type, ActiveStep _step){
		aType = _type;
		aStep = _step;
		ParseCurrGress();
		LivenessquestModel _m = LivenessquestManager.S.dic[(int)aType];
		if(_m != null){
			nameLabel.text = _m.name;
			if(_m.maxnum != 0){
				// Integer division turns raw progress into completions: progress 35 with point 10
				// shows 3, and maxnum 3 then marks the row finished.
				nameLabel.text += "(" + currPrograss/_m.point+"/"+ _m.maxnum +")" ;
				isFinish = currPrograss/_m.point >= _m.maxnum;
				btnSpr.spriteName = isFinish?"act_finish":"act_qianwang";
			}else{
				nameLabel.text += "(" + currPrograss/_m.point+"次)";
				btnSpr.spriteName = "act_qianwang";
				isFinish = false;
			}
			btnSpr.MakePixelPerfect();
			perLabel.text = "+" + _m.point;
		}else{
			Debug.LogError("type is null, "+ (int)_type);
		}
	}
	/// <summary>
	/// Parses the curr gress.
	/// </summary>
	private void ParseCurrGress(){
		currPrograss = NGUITools.FindInParents<ActiveUI>(this.gameObject).ParseGress(aType);
	}
}
