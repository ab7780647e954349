/*
 * Each test starts from a fresh simulated Android phone: the constructor resets the platform, data
 * folder and preferences, fills the Java bridge table and sends console output into printed.
 * NewSdk and Post then build an SdkManager and deliver ShareSDK answers to it.
 */
using System;
using System.IO;
using UnityEngine;
using ValsaTor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ValsaTor.Tests
{
    /// <summary>
    /// Plays the Android phone for each test, as the example does, and keeps what is printed.
    /// </summary>
    public abstract class Phone
    {
        protected readonly StringWriter printed = new StringWriter();

        protected Phone()
        {
            Application.platform = RuntimePlatform.Android;
            // A new folder per test keeps files saved by one test from being read by the next.
            Application.persistentDataPath = Directory.CreateTempSubdirectory("valsator-test").FullName;
            PlayerPrefs.DeleteAll();
            AndroidJavaObject.Statics["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
            // A void Java method must still be listed, with null, or calling it throws.
            AndroidJavaObject.Statics["com.tools.device.AppUtils.Init"] = null;
            AndroidJavaObject.Statics["com.tools.device.AppUtils.GetVersionCode"] = "7";
            AndroidJavaObject.Statics["com.tools.device.AppUtils.GetVersionName"] = "1.0.7";
            Console.SetOut(printed);
        }

        protected static SdkManager NewSdk()
        {
            return new GameObject("SdkManager").AddComponent<SdkManager>();
        }

        /// <summary>
        /// ShareSDK's answer, as the phone sends it to _Callback.
        /// </summary>
        protected static void Post(SdkManager sdk, int status, int action, string res = "{}")
        {
            // Platform 22 is WeChat, and a status of 1 means Success.
            sdk.gameObject.SendMessage("_Callback", "{\"status\":" + status + ",\"reqID\":1,\"platform\":22,\"action\":" + action + ",\"res\":" + res + "}");
        }
    }
}
