// Stand-in for ShareSDK (cn.sharesdk.unity3d), the sign-in and share service: it prints each
// request it gets. The phone's answers reach the game as the real SDK sends them, a JSON message
// {status, reqID, platform, action, res} sent to the GameObject's _Callback with SendMessage,
// posted by whoever plays the phone.
using System;
using System.Collections;
using LitJson;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public enum PlatformType
    {
        WeChat = 22,
    }

    public enum ResponseState
    {
        Success = 1,
        Fail = 2,
        Cancel = 3,
    }

    public delegate void sendWXRefreshToken(string token);
    public delegate void sendWXRequestToken(string uid, string token);

    /// <summary>
    /// One platform's settings; each public field is sent to the SDK by name, and type names the
    /// platform.
    /// </summary>
    public class DevInfo
    {
    }

    public class WeChat : DevInfo
    {
        public int type = (int)PlatformType.WeChat;
        public string AppId;
        public string AppSecret;
    }

    public class DevInfoSet
    {
        public WeChat wechat;
    }

    public abstract class ShareSDKImpl
    {
        public void InitSDK(string appKey, string appSecret) { Request("InitSDK", appKey, appSecret); }
        public void PrepareLoopShare() { Request("PrepareLoopShare"); }
        public void setChannelId() { Request("setChannelId"); }
        public void SetPlatformConfig(Hashtable configs) { Request("SetPlatformConfig", JsonMapper.ToJson(configs)); }
        public void Authorize(int reqID, PlatformType platform) { Request("Authorize", reqID, platform); }
        public void GetUserInfo(int reqID, PlatformType platform) { Request("GetUserInfo", reqID, platform); }
        public void sendWXRefreshToken(string token) { Request("sendWXRefreshToken", token); }
        public void sendWXRequestToken(string uid, string token) { Request("sendWXRequestToken", uid, token); }

        protected abstract void Request(string name, params object[] args);
    }

    /// <summary>
    /// The Android side, which answers to the given GameObject.
    /// </summary>
    public class AndroidImpl : ShareSDKImpl
    {
        private readonly GameObject gameObject;

        public AndroidImpl(GameObject gameObject)
        {
            this.gameObject = gameObject;
        }

        protected override void Request(string name, params object[] args)
        {
            Console.WriteLine("ShareSDK " + name + "(" + string.Join(", ", args) + ") -> " + gameObject.name);
        }
    }

    /// <summary>
    /// The JSON reader under ShareSDK's name.
    /// </summary>
    public class MiniJSON_SHARESDK : MiniJSON
    {
    }
}
