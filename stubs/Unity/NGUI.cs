// Stand-in for the NGUI widget library: labels and sprites hold what they show (drawing them is a
// renderer's job), UIEventListener passes the object's OnClick on, NGUITools finds a parent's component.
namespace UnityEngine
{
	public class UILabel : MonoBehaviour
	{
		public string text;
	}

	public class UISprite : MonoBehaviour
	{
		public string spriteName;
		public void MakePixelPerfect() { }
	}

	public class UIEventListener : MonoBehaviour
	{
		public delegate void VoidDelegate(GameObject go);
		public VoidDelegate onClick;

		public static UIEventListener Get(GameObject go)
		{
			return go.GetComponent<UIEventListener>() ?? go.AddComponent<UIEventListener>();
		}

		void OnClick()
		{
			if (onClick != null) onClick(gameObject);
		}
	}

	public static class NGUITools
	{
		public static T FindInParents<T>(GameObject go) where T : Component
		{
			for (Transform t = go.transform; t != null; t = t.parent) {
				T c = t.GetComponent<T>();
				if (c != null) return c;
			}
			return null;
		}
	}
}
