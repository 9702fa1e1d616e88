// Stand-in for the Android device: the Java bridge classes and the activity behind the player's
// currentActivity. The activity answers the save folder, the network and the configuration from
// the settings EXTERNAL_STORAGE and DEVICE_OFFLINE, answers every payment unpaid, and prints
// each other call it gets as "device: <method> <args>".
using System;
using System.IO;

namespace UnityEngine {
	public class AndroidJavaObject {
		public void Call(string methodName, params object[] args) {
			Invoke(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) {
			return (ReturnType)Invoke(methodName, args);
		}

		internal virtual object Invoke(string methodName, object[] args) {
			throw new NotSupportedException(methodName);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject {
		private static Activity currentActivity = new Activity();

		public AndroidJavaClass(string className) {
		}

		public FieldType GetStatic<FieldType>(string fieldName) {
			return fieldName == "currentActivity" ? (FieldType)(object)currentActivity : default(FieldType);
		}
	}

	internal class Activity : AndroidJavaObject {
		internal override object Invoke(string methodName, object[] args) {
			if (methodName == "getSDcardDir") {
				string dir = Environment.GetEnvironmentVariable("EXTERNAL_STORAGE");
				return string.IsNullOrEmpty(dir) ? Directory.GetCurrentDirectory() : dir;
			}
			if (methodName == "isConnectInternet") {
				return Environment.GetEnvironmentVariable("DEVICE_OFFLINE") != "1";
			}
			if (methodName == "isConfigEnable") {
				return true;
			}
			if (methodName == "pay") {
				// No store is here: every payment comes back unpaid, the way the player's
				// UnitySendMessage hands it to the game.
				Host.SendMessage("Control", "DeviceCallback", "pay:0:" + args[0]);
				return null;
			}
			Console.WriteLine(("device: " + methodName + " " + string.Join(" ", args)).TrimEnd());
			return null;
		}
	}
}
