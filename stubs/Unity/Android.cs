// Stand-in for Unity's Android bridge (AndroidJavaClass / AndroidJavaObject) and the device and SDKs
// behind it (billing, sign-in, share, ads, notifications), which are not rebuilt. Every call is
// printed as "[android] method(args)" and kept in AndroidJavaObject.calls. The billing call
// dkPayClicked always answers unpaid, as the native side would on a failed payment: it sends
// DKOnPaymentFailed back to the object that holds NativeCallBack.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public static readonly List<string> calls = new List<string>();

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
			if (methodName == "dkPayClicked") {
				GameObject receiver = GameObject.all.FirstOrDefault(go => go.components.Any(c => c.GetType().Name == "NativeCallBack"));
				if (receiver != null) receiver.SendMessage("DKOnPaymentFailed", args[0]);
			}
		}

		protected static void Record(string methodName, object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Console.WriteLine("[android] " + call);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public void CallStatic(string methodName, params object[] args) { Record(methodName, args); }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new() { return new T(); }
	}
}
