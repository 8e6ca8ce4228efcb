// Stand-in for Unity's AndroidJavaObject and for the Android AdMob plugin class that AdmobInterstitial reaches
// through it (com.example.googleplayplugin.playads). No Java runs here: the class is found by its Java name among
// the classes of this library, and its methods are called by name. No ad is shown.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		readonly object instance;

		public AndroidJavaObject(string className, params object[] args)
		{
			instance = Activator.CreateInstance(Type.GetType(className, true), args);
		}

		public void Call(string methodName, params object[] args) => Call<object>(methodName, args);

		public ReturnType Call<ReturnType>(string methodName, params object[] args) =>
			(ReturnType)instance.GetType().GetMethod(methodName).Invoke(instance, args);
	}
}

namespace com.example.googleplayplugin
{
	public class playads
	{
		string unitId;

		public void playintads(string unitId)
		{
			this.unitId = unitId;
			AdCalls.Add("AdMob load interstitial " + unitId);
		}

		public bool isInterstitialLoaded() => !string.IsNullOrEmpty(unitId);

		public void displayInterstitial() => AdCalls.Add("AdMob display interstitial " + unitId);
	}
}
