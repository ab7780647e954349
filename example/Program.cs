// Plays the host of the scripts: the Android phone, the Unity scene, the game's Lua side and the
// SDKs' answers, through the stand-ins in stubs/. Lines of its own start with "==>".
using System;
using System.IO;
using NetEarnSDK;
using UnityEngine;
using ValsaTor;

static class Program
{
    static void Show(string line)
    {
        Console.WriteLine("==> " + line);
    }

    /// <summary>
    /// Set first: GlobalSettings.Instance reads its file from this folder once, on first use at the
    /// login lines below, and a fresh temp folder means no file exists yet, so the defaults are
    /// used.
    /// </summary>
    static void Main()
    {
        // The device.
        Application.persistentDataPath = Directory.CreateTempSubdirectory("valsator").FullName;
        Screen.width = 1080;
        Screen.height = 2340;
        Screen.safeArea = new Rect(0, 0, 1080, 2262);
        SystemInfo.deviceUniqueIdentifier = "860123045678901";
        // Java statics are looked up by "class.member"; a member missing from the table throws
        // KeyNotFoundException.
        AndroidJavaObject.Statics["com.unity3d.player.UnityPlayer.currentActivity"] = new AndroidJavaObject("com.unity3d.player.UnityPlayerActivity");
        // Null stands for a void method, whose result is discarded.
        AndroidJavaObject.Statics["com.tools.device.AppUtils.Init"] = null;
        AndroidJavaObject.Statics["com.tools.device.AppUtils.GetVersionCode"] = "12";
        AndroidJavaObject.Statics["com.tools.device.AppUtils.GetVersionName"] = "1.2.0";

        // The Lua side: the login flow's connection, and the listener of the Lua messages.
        string headFile = Path.Combine(Application.persistentDataPath, "server-head.jpg");
        File.WriteAllBytes(headFile, new byte[] { 0xFF, 0xD8, 0xFF, 0xE0, 0, 0, 0xFF, 0xD9 });
        GlobalSettings.Instance.Connection.UserId = "10086";
        GlobalSettings.Instance.Connection.HeadUrl = new Uri(headFile).AbsoluteUri;
        IManager<MessageMgr>.Instance.AddListener(EventMsgType.LUA, (name, args) => Show("Lua got " + name + " [" + string.Join(", ", args) + "]"));

        // The scene.
        GameObject sdkObject = new GameObject("SdkManager");
        // A new GameObject starts active, so AddComponent runs the script's Awake and OnEnable
        // before returning.
        SdkManager sdk = sdkObject.AddComponent<SdkManager>();
        Show("version " + sdk.VersionCode + " / " + sdk.VersionName);

        GameObject sound = new GameObject("Sound");
        // Made inactive before its components are added, so their Awake and OnEnable wait for
        // SetActive(true) further down.
        sound.SetActive(false);
        AudioSource source = sound.AddComponent<AudioSource>();
        // 22050 samples at 44100 Hz gives a clip length of 0.5 seconds.
        sound.AddComponent<AudioController>().clip = AudioClip.Create("click", 22050, 1, 44100, false);

        GameObject panel = new GameObject("Panel");
        panel.SetActive(false);
        Renderer panelRenderer = panel.AddComponent<Renderer>();
        GameObject icon = new GameObject("Icon");
        // Setting parent puts the icon in the panel's children list, so the panel's hierarchy
        // lookups and activation reach it.
        icon.transform.parent = panel.transform;
        Renderer iconRenderer = icon.AddComponent<Renderer>();
        UIOrderLayer layer = panel.AddComponent<UIOrderLayer>();
        layer.order = 5;
        layer.IsRealTime = true;

        sound.SetActive(true);
        panel.SetActive(true);
        Show("sorting orders " + panelRenderer.sortingOrder + ", " + iconRenderer.sortingOrder);
        Show("sound playing " + source.isPlaying);
        layer.order = 8;
        // Six frames of 0.1 s add up to 0.6 s, longer than the 0.5 s clip; PlayFrame calls Update
        // only on active objects.
        for (int frame = 0; frame < 6; frame++)
        {
            GameObject.PlayFrame(0.1f);
        }
        Show("sorting orders after a change " + panelRenderer.sortingOrder + ", " + iconRenderer.sortingOrder);
        Show("sound playing " + source.isPlaying + ", in the scene " + sound.activeSelf + " (handed back to the pool)");
        // Reactivation runs OnEnable again but not Awake, which each script gets once.
        sound.SetActive(true);
        Show("sound reused, playing " + source.isPlaying);

        // The jobs, as the Lua side calls them, and the SDKs' answers, as the phone posts them.
        sdk.Initial();
        sdk.TryBindWechat(ok => Show("WeChat login " + ok + ": " + sdk.nickname + ", openid " + sdk.openid));
        // SendMessage calls _Callback on every script of the object, private ones included;
        // platform 22 is WeChat and status 1 is Success in ShareSDK's enums.
        sdkObject.SendMessage("_Callback", "{\"status\":1,\"reqID\":1,\"platform\":22,\"action\":1,\"res\":{}}");
        sdkObject.SendMessage("_Callback", "{\"status\":1,\"reqID\":2,\"platform\":22,\"action\":8,\"res\":{\"nickname\":\"小明\",\"openid\":\"oX7a9\",\"unionid\":\"uN3c1\",\"headimgurl\":\"\"}}");
        sdk.sendWXRefreshTokenMethod("refresh-token");
        sdk.sendWXRequestTokenMehtod("oX7a9", "access-token");

        sdk.TryBindGuest(ok => Show("guest login " + ok + ": " + sdk.nickname));
        Show("device id " + sdk.GetPhoneIMEI());
        Show("device id again " + sdk.GetPhoneIMEI());

        sdk.HippoInitial();
        sdk.ShowRewardVideoAds(true);
        // These delegates are plain static fields; invoking one that is still null throws
        // NullReferenceException.
        HippoSDKBase.onReward("YOUR_REWARD_VIDEO_PLACEMENT_ID", "{\"transCode\":\"T2026\"}");
        HippoSDKBase.onClicked(HippoSDKBase.ADS_TYPE_REWARDED, "YOUR_REWARD_VIDEO_PLACEMENT_ID");
        HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_REWARDED, "YOUR_REWARD_VIDEO_PLACEMENT_ID", "{\"transCode\":\"T2026\"}");
        sdk.ShowNativeExpressAds(true);
        HippoSDKBase.onClicked(HippoSDKBase.ADS_TYPE_NATIVEEXPRESS, "YOUR_NATIVE_EXPRESS_PLACEMENT_ID");
        HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_NATIVEEXPRESS, "YOUR_NATIVE_EXPRESS_PLACEMENT_ID", "{\"transCode\":\"N7\"}");
        sdk.ShowNativeExpressAds(false);

        // FileInfo.Length throws FileNotFoundException if Head.jpg was not written.
        sdk.DownloadHeadToLocal(ok => Show("head download " + ok + ": Head.jpg " + new FileInfo(Path.Combine(Application.persistentDataPath, "Head.jpg")).Length + " bytes, Game.HeadUrl " + GlobalSettings.Instance.Game.HeadUrl));
        sdk.SendEvent("20001", new[] { "level", "3", "mode" });
        // Removes the temp folder and everything written into it during the run.
        Directory.Delete(Application.persistentDataPath, true);
    }
}
