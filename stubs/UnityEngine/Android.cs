// Stand-in of the Android side of the app (the device, not Android itself), reached through
// UnityPlayer.currentActivity. It keeps the pending local notifications, and its store answers
// every purchase unpaid.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		/// <summary>The local notifications pending on the device, by id: delay in seconds as text, and text.</summary>
		public static readonly SortedDictionary<int, (string delay, string text)> notifications = new SortedDictionary<int, (string, string)>();

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("Android: " + methodName + "(" + string.Join(", ", args) + ")");
			switch (methodName)
			{
				case "SendNotification":
					notifications[(int)args[2]] = ((string)args[0], (string)args[1]);
					break;
				case "CancelNotification":
					notifications.Remove((int)args[0]);
					break;
				case "BuyInApp":
					// The store has no payment to take: the purchase comes back unpaid, as
					// UnitySendMessage delivers it.
					GameObject.Find("ZenvirixAndroidInApps").SendMessage("InAppBought", args[0] + "#1");
					break;
			}
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }

		public T GetStatic<T>(string fieldName) where T : AndroidJavaObject, new()
		{
			return new T();
		}
	}
}
