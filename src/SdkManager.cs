/*
 * Bridges a Unity game to several native Android SDKs through one persistent singleton: ShareSDK
 * for WeChat login, an ad aggregator (Hippo) for rewarded-video and native-express ads, Bugly
 * crash reporting, and an analytics event call. Awake sets the static instance and reads device
 * version info, Initial then configures Bugly and ShareSDK, and HippoInitial loads the ad
 * placements. A WeChat login stores its callback in loginAction and calls Authorize; native
 * results come back as JSON to _Callback, which routes them by action code to authHandler and then
 * to showUserHandler, and on success the user-info table reaches loginAction. Ad close and click
 * callbacks are forwarded to Lua as messages, and the reqID counter and pending loginAction are
 * the main state shared across these steps.
 */
using cn.sharesdk.unity3d;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

using LitJson;
using System.Text;
using System;
using NetEarnSDK;


namespace ValsaTor
{



	public class SdkManager : MonoBehaviour, IWrap
	{
		/// <summary>
		/// The reqID passed to handlers is the value that Authorize or GetUserInfo returned for the
		/// request; data is the result table on success, the error table on failure, and null on
		/// cancel.
		/// </summary>
		public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);
		public delegate void GetWXRefreshTokenHanlerEvent(string uid, sendWXRefreshToken send);
		public delegate void GetWXRequestTokenHanlerEvent(string authCode, sendWXRequestToken send);

		/// <summary>
		/// Request counter shared by Authorize and GetUserInfo; it starts at 0, so the first
		/// request of the session gets id 1.
		/// </summary>
		private int reqID;
        private DevInfoSet devInfo;

        #region 第三方SDk注册和信息设置

		private string appKey = "YOUR_SHARESDK_APP_KEY";

		private string appSecret = "YOUR_SHARESDK_APP_SECRET";
        private string WeChatAppId = "YOUR_WECHAT_APP_ID";
        private string WeChatAppSecret = "YOUR_WECHAT_APP_SECRET";

        /// <summary>
        /// PlayerPrefs key under which GetPhoneIMEI caches the device id, so the same id is
        /// returned on every later launch.
        /// </summary>
        private string DeviceIdKey = "DeviceIdKey";

        #region 聚合广告注册，先把广告记录在这儿吧
 

        private string AD_REWARD_REVIVE = "YOUR_REWARD_VIDEO_PLACEMENT_ID";
        private string AD_NATIVEEXPRESS = "YOUR_NATIVE_EXPRESS_PLACEMENT_ID";
        #endregion
        /// <summary>
        /// Filled by HippoInitial and passed to the ad SDK as arrays in LoadAdsAndRegisterCallback;
        /// the initializers here are replaced there.
        /// </summary>
        private List<string> hippoRewardVideoIds = new List<string>();
        private List<string> hippoNativeExpressIds = new List<string>();
        #endregion


        #region 绑定到微信平台

        public ShareSDKImpl shareSDKUtils;
        public EventHandler authHandler;
        public EventHandler shareHandler;
		public EventHandler showUserHandler;
		public EventHandler getFriendsHandler;
		public EventHandler followFriendHandler;
        /// <summary>
        /// Pending login result callback, set by BindWechat and invoked by OnAddAuthHandler or
        /// OnAddUserHandler; a null value means nobody is waiting.
        /// </summary>
        private System.Action<Hashtable, bool> loginAction;

        private bool isShareInited;
        [HideInInspector]
        public string nickname;
        [HideInInspector]
        public string unionid;
        [HideInInspector]
        public string openid;
        [HideInInspector]
        public string headimgurl;

        public void AddAuthHandler(EventHandler handler)
        {
            this.authHandler = handler;
        }

		public void AddUserHandler(EventHandler handler)
        {
			this.showUserHandler = handler;
        }

        /// <summary>
        /// Builds the per-platform config table from DevInfoSet by reflection, starts the Android
        /// ShareSDK implementation with it, and installs the auth and user-info handlers that drive
        /// the WeChat login chain.
        /// </summary>
        public void OnShareAwake()
        {

            devInfo = new DevInfoSet();

            // Wechat
            devInfo.wechat = new WeChat();
            devInfo.wechat.AppId = this.WeChatAppId;
            devInfo.wechat.AppSecret = this.WeChatAppSecret;

            Type devInfoType = devInfo.GetType();
            Hashtable devInfoHashtable = new Hashtable();
            // Each public field of DevInfoSet that holds a non-null DevInfo becomes one entry
            // keyed by that object's integer "type" field, with a string-to-string table of its
            // remaining fields as the value.
            foreach (FieldInfo fieldInfo in devInfoType.GetFields())
            {
                DevInfo obj = (DevInfo)fieldInfo.GetValue(devInfo);
                if (obj != null)
                {
                    int type = (int)obj.GetType().GetField("type").GetValue(obj);
                    FieldInfo[] fields = obj.GetType().GetFields();

                    Hashtable fieldHashtable = new Hashtable();
                    foreach (FieldInfo field in fields)
                    {
                        // Leaves out the field whose name is a suffix of "type", i.e. the type
                        // field itself, because its value already serves as the outer key.
                        if (!"type".EndsWith(field.Name))
                        {
                            // These four flag fields are lowercased, so a bool written by
                            // Convert.ToString as "True" is sent as "true"; other fields keep
                            // Convert.ToString's output as is.
                            if ("Enable".EndsWith(field.Name) || "ShareByAppClient".EndsWith(field.Name) || "BypassApproval".EndsWith(field.Name) || "WithShareTicket".EndsWith(field.Name))
                                fieldHashtable.Add(field.Name, System.Convert.ToString(field.GetValue(obj)).ToLower());
                            else
                                fieldHashtable.Add(field.Name, System.Convert.ToString(field.GetValue(obj)));

                        }
                    }
                    // Hashtable.Add throws if two platform objects carry the same type value.
                    devInfoHashtable.Add(type, fieldHashtable);
                }
            }


            // The Android implementation is created unconditionally and bound to this GameObject.
            shareSDKUtils = new AndroidImpl(this.gameObject);
           
            // android 初始化SharedSdk
            this.shareSDKUtils.InitSDK(this.appKey, this.appSecret);
            this.shareSDKUtils.PrepareLoopShare();
            this.shareSDKUtils.setChannelId();
            this.shareSDKUtils.SetPlatformConfig(devInfoHashtable);
            // Handlers are installed after the SDK has been configured; they replace any
            // previously assigned auth and user-info handlers.
            AddAuthHandler(OnAddAuthHandler);
            AddUserHandler(OnAddUserHandler);
            this.isShareInited = true;
        }

        private void BindWechat(System.Action<Hashtable, bool> action = null)
        {
            // Overwrites any pending callback, so if two binds overlap only the later caller is
            // notified.
            this.loginAction = action;
            Authorize(PlatformType.WeChat);
        }

        public void TryBindWechat(Action<bool> callback)
        {
            this.BindWechat((Hashtable data, bool result) =>
            {
                if (result)
                {
                    // Goes through the static Instance, which Awake must have set; SendEvent pads
                    // the empty parameter array with a default pair.
                    Instance.SendEvent("10003", new string[0]);
                    LogHelper.Log("微信获取用户信息成功");
                    // Keys missing from the user-info table leave the previously stored value
                    // unchanged.
                    if (data.Contains("nickname"))
                    {
                        this.nickname = (string)data["nickname"];
                    }
                    if (data.Contains("unionid"))
                    {
                        this.unionid = (string)data["unionid"];
                    }
                    if (data.Contains("openid"))
                    {
                        this.openid = (string)data["openid"];
                    }
                    if (data.Contains("headimgurl"))
                    {
                        this.headimgurl = (string)data["headimgurl"];
                    }
                    callback?.Invoke(true);
                }
                else
                {
                    callback?.Invoke(false);
                }

            });
        }

        /// <summary>
        /// First step of the login chain: a successful authorization triggers a user-info request,
        /// while failure or cancel ends the chain by reporting false to the pending callback.
        /// </summary>
        private void OnAddAuthHandler(int reqID, ResponseState state, PlatformType type, Hashtable data)
        {
            if (state == ResponseState.Success)
            {
                LogHelper.Log("微信授权成功,请求用户信息");
                GetUserInfo(PlatformType.WeChat);

            }
            else if (state == ResponseState.Fail)

            {
                // On failure data is the error table from OnError, read by its error_code and
                // error_msg keys.
                LogHelper.LogError("fail! error code = " + data["error_code"] + "; error msg = " + data["error_msg"]);
                if (this.loginAction != null)
                    this.loginAction.Invoke(null, false);
            }
            else if (state == ResponseState.Cancel)

            {
                LogHelper.LogError("cancel !");
                if (this.loginAction != null)
                    this.loginAction.Invoke(null, false);
            }
        }
        /// <summary>
        /// Second step of the login chain: passes the WeChat user-info table to the pending
        /// callback.
        /// </summary>
        private void OnAddUserHandler(int reqID, ResponseState state, PlatformType type, Hashtable data)
        {
            if (state == ResponseState.Success)
            {
                LogHelper.Log("用户信息获取成功,执行回调：" + (this.loginAction != null).ToString());
                if (this.loginAction != null)
                    this.loginAction.Invoke(data, true);

                // Cleared only on success, so a later user-info result cannot call it again; the
                // failure and cancel paths leave it set.
                this.loginAction = null;
            }
            else if (state == ResponseState.Fail)

            {
                LogHelper.LogError("fail! throwable stack = " + data["stack"] + "; error msg = " + data["msg"]);
                if (this.loginAction != null)
                    this.loginAction.Invoke(null, false);
            }
            else if (state == ResponseState.Cancel)

            {
                LogHelper.LogError("cancel !");
                if (this.loginAction != null)
                    this.loginAction.Invoke(null, false);
            }
        }

        /// <summary>
        /// Increments reqID before the native call, so each request carries a new id and the caller
        /// gets it back to match against the handler's reqID.
        /// </summary>
        public int Authorize(PlatformType platform)
        {
            reqID++;
            shareSDKUtils.Authorize(reqID, platform);
            return reqID;
        }

        public int GetUserInfo(PlatformType platform)
        {
            reqID++;
            shareSDKUtils.GetUserInfo(reqID, platform);
            return reqID;
        }

        /// <summary>
        /// Decodes the JSON result from the native side; a null string, an undecodable string or an
        /// empty object is ignored.
        /// </summary>
        private void _Callback(string data)
        {
            if (data == null)
            {
                return;
            }

            Hashtable _ht = (Hashtable)MiniJSON_SHARESDK.jsonDecode(data);

            if (_ht == null || _ht.Count <= 0)
            {
                return;
            }

            // Convert.ToInt32 on a missing key (null) yields 0, so a message without status falls
            // into the default case and is dropped.
            int status = System.Convert.ToInt32(_ht["status"]);
            int _reqID = System.Convert.ToInt32(_ht["reqID"]);

            PlatformType _type = (PlatformType)System.Convert.ToInt32(_ht["platform"]);
            int action = System.Convert.ToInt32(_ht["action"]);
            // Status 1 means complete, 2 means error, 3 means cancel; only complete and error
            // carry a "res" table.
            switch (status)
            {
                case 1:
                    {
                        Console.WriteLine(data);
                        Hashtable _res = (Hashtable)(_ht["res"]);
                        OnComplete(_reqID, _type, action, _res);
                        break;
                    }
                case 2:
                    {
                        Console.WriteLine(data);
                        Hashtable _res = (Hashtable)(_ht["res"]);
                        OnError(_reqID, _type, action, _res);
                        break;
                    }
                case 3:
                    OnCancel(_reqID, _type, action);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Action codes route to handlers: 1 authorize, 2 friend list, 6 follow, 8 user info, 9
        /// share; codes 3, 4, 5 and 7 and any unknown code are ignored. Handlers left unassigned
        /// are skipped.
        /// </summary>
        public void OnError(int reqID, PlatformType platform, int action, Hashtable throwable)
        {
            switch (action)
            {
                case 1:
                    if (authHandler != null)
                    {
                        authHandler(reqID, ResponseState.Fail, platform, throwable);
                    }
                    break;
                case 2:
                    if (getFriendsHandler != null)
                    {
                        getFriendsHandler(reqID, ResponseState.Fail, platform, throwable);
                    }
                    break;
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    if (followFriendHandler != null)
                    {
                        followFriendHandler(reqID, ResponseState.Fail, platform, throwable);
                    }
                    break;
                case 7:
                    break;
                case 8:
                    if (showUserHandler != null)
                    {
                        this.showUserHandler(reqID, ResponseState.Fail, platform, throwable);
                    }
                    break;
                case 9:
                    if (shareHandler != null)
                    {
                        shareHandler(reqID, ResponseState.Fail, platform, throwable);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Same action-code routing as OnError, reporting Success with the result table.
        /// </summary>
        public void OnComplete(int reqID, PlatformType platform, int action, Hashtable res)
        {
            switch (action)
            {
                case 1:
                    if (authHandler != null)
                    {
                        authHandler(reqID, ResponseState.Success, platform, res);
                    }
                    break;
                case 2:
                    if (getFriendsHandler != null)
                    {
                        getFriendsHandler(reqID, ResponseState.Success, platform, res);
                    }
                    break;
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    if (followFriendHandler != null)
                    {
                        followFriendHandler(reqID, ResponseState.Success, platform, res);
                    }
                    break;
                case 7:
                    break;
                case 8:
                    if (showUserHandler != null)
                    {
                        this.showUserHandler(reqID, ResponseState.Success, platform, res);
                    }
                    break;
                case 9:
                    if (shareHandler != null)
                    {
                        shareHandler(reqID, ResponseState.Success, platform, res);
                    }
                    break;
                default:
                    break;
            }
        }


        /// <summary>
        /// Passes a WeChat token straight to the native ShareSDK implementation; shareSDKUtils must
        /// exist, so OnShareAwake has to have run first.
        /// </summary>
        public void sendWXRefreshTokenMethod(string token)
        {
            shareSDKUtils.sendWXRefreshToken(token);
        }

        public void sendWXRequestTokenMehtod(string uid, string token)
        {
            shareSDKUtils.sendWXRequestToken(uid, token);
        }

        /// <summary>
        /// Same action-code routing as OnError, reporting Cancel with null data, which handlers
        /// must tolerate.
        /// </summary>
        public void OnCancel(int reqID, PlatformType platform, int action)
        {
            switch (action)
            {
                case 1:
                    if (authHandler != null)
                    {
                        authHandler(reqID, ResponseState.Cancel, platform, null);
                    }
                    break;
                case 2:
                    if (getFriendsHandler != null)
                    {
                        getFriendsHandler(reqID, ResponseState.Cancel, platform, null);
                    }
                    break;
                case 3:
                case 4:
                case 5:
                    break;
                case 6:
                    if (followFriendHandler != null)
                    {
                        followFriendHandler(reqID, ResponseState.Cancel, platform, null);
                    }
                    break;
                case 7:
                    break;
                case 8:
                    if (showUserHandler != null)
                    {
                        this.showUserHandler(reqID, ResponseState.Cancel, platform, null);
                    }
                    break;
                case 9:
                    if (shareHandler != null)
                    {
                        shareHandler(reqID, ResponseState.Cancel, platform, null);
                    }
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region 通用SDK类方法部分
        /// <summary>
        /// Set in Awake; null until the component has awoken, and the last instance to wake wins.
        /// </summary>
        private static SdkManager instance;
        public static SdkManager Instance
        {
            get { return instance; }
		}

		/// <summary>
		/// Always reports true, whatever the SDKs' actual init state.
		/// </summary>
		public bool IsInitedAll => true;

		AndroidJavaClass unityPlayer;
		AndroidJavaObject currentActivity;


		/// <summary>
		/// Sets the singleton and acquires the current Android activity before OnDeviceAwake, which
		/// passes that activity to the native helper's Init.
		/// </summary>
		private void Awake()
        {
            instance = this;

            this.unityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            this.currentActivity = this.unityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            LogHelper.Log("初始化currentActivity成功");



            // 设备SDK
            OnDeviceAwake();

            // Keeps the SDK object alive across scene loads so native callbacks still reach it.
            DontDestroyOnLoad(this.gameObject);
        }

        /// <summary>
        /// Second-stage setup to call after Awake: configures Bugly, then ShareSDK; GlobalSettings
        /// must already be loaded.
        /// </summary>
        public void Initial()
        {
            // Bugly
            BuglyAgent.ConfigDebugMode(GlobalSettings.Instance.Game.devType == DevType.Debug);
            // Bugly app id, exception capture and error-level auto reporting are set up only on
            // mobile platforms; debug mode follows the build's devType.
            if (Application.isMobilePlatform)
            {
                BuglyAgent.InitWithAppId("YOUR_BUGLY_APP_ID");
                BuglyAgent.EnableExceptionHandler();
                BuglyAgent.ConfigAutoReportLogLevel(LogSeverity.LogError);
            }


            //share 分享
            OnShareAwake();
            // Also set inside OnShareAwake.
            isShareInited = true;
        }

        public void Log(string msg)
		{
			LogHelper.Log(msg);

		}
        #endregion


        #region  Android 设备的方法调用

        AndroidJavaClass AppUtils;
        public string VersionCode;
        public string VersionName;

         /// <summary>
         /// Initializes the native device helper with the current activity, then reads the app's
         /// version code and name as strings.
         /// </summary>
         private void OnDeviceAwake()
        {
            AppUtils = new AndroidJavaClass("com.tools.device.AppUtils");
             AppUtils.CallStatic("Init", this.currentActivity);//初始化
              VersionCode = AppUtils.CallStatic<string>("GetVersionCode");
              VersionName = AppUtils.CallStatic<string>("GetVersionName");
           
            LogHelper.Log("VersionCode :" + VersionCode);
            LogHelper.Log("VersionName :" + VersionName);
        }
        /// <summary>
        /// Builds an id by concatenating the random helper's output with a timestamp.
        /// </summary>
        private string GetFakeIMEI()
        {
            string imei = HttpApiHelps.randomChat();
            imei += DateUtil.GetTimeStamp(false);
            return imei;
        }

        /// <summary>
        /// Returns the cached id when present; otherwise uses the Unity device identifier on mobile
        /// and a generated id elsewhere, and stores the result in PlayerPrefs.
        /// </summary>
        public string GetPhoneIMEI()
        {
            if (PlayerPrefs.HasKey(DeviceIdKey))
                return PlayerPrefs.GetString(DeviceIdKey);

            string deviceId = "";

            if (Application.isMobilePlatform)
            {
                deviceId = SystemInfo.deviceUniqueIdentifier;
                // An identifier shorter than five characters, including empty, is replaced by a
                // generated one.
                if (deviceId == "" || deviceId.Length < 5)
                {
                    deviceId = GetFakeIMEI();

                }
                PlayerPrefs.SetString(DeviceIdKey, deviceId);
            }
            else
            {
                deviceId = GetFakeIMEI();
            }
            PlayerPrefs.SetString(DeviceIdKey, deviceId);
            
            return deviceId;
        }
        #endregion





        #region 聚合SDK相关的调用,广告(一系列广告统一使用policy组)
        public delegate void HippoAdClosedCallback();
        public delegate void HippoRewardedCallback();

        /// <summary>
        /// Set by LoadAdsAndRegisterCallback; while false, CheckAdLoaded reports every placement as
        /// not loaded.
        /// </summary>
        private bool isAdsInited;

        private static HippoAdClosedCallback _closedCallback;

        public static HippoRewardedCallback rewardedCallback;

        #region SDK方法
        /// <summary>
        /// Static delegates, so they outlive a particular instance.
        /// </summary>
        public static HippoAdClosedCallback closedCallback
        {
            get
            {
                return _closedCallback;
            }

            set
            {
                _closedCallback = value;
            }
        }
        /// <summary>
        /// Registers the two placements, turns on SDK logging, sets the user id and requests reward
        /// verification, then loads ads.
        /// </summary>
        public void HippoInitial()
        {
            hippoRewardVideoIds = new List<string>()
            {
                AD_REWARD_REVIVE
            };
            hippoNativeExpressIds = new List<string>()
            {
                AD_NATIVEEXPRESS
            };
            
            LogHelper.Log("欢迎使用HippoAdSDK");
            HippoSDKAndroid.logMode();
            HippoSDKAndroid.setUserId(GlobalSettings.Instance.Connection.UserId);
            HippoSDKAndroid.setShouldVerifyRewarded();
            // On the iPhone player loading waits for the SDK's init callback; on other platforms
            // it proceeds at once as if init succeeded.
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                HippoSDKAndroid.init(this.LoadAdsAndRegisterCallback);
            }
            else
            {
                this.LoadAdsAndRegisterCallback(true, "");
            }
        }

        /// <summary>
        /// Stops after recording a failed init, leaving no ads loaded and no callbacks registered.
        /// </summary>
        private void LoadAdsAndRegisterCallback(bool result, string msg)
        {
            LogHelper.Log(">>>>>>>>>>>聚合广告初始化结果Ads >>>>>>>>>>>> " + result);
            this.isAdsInited = result;
            if (!result)
            {
                return;
            }
            HippoSDKAndroid.initRewardedVideoAd(this.hippoRewardVideoIds.ToArray());
            var nativeExpressStyle = new HippoNativeExpressStyle();
            nativeExpressStyle.radius = 20;
            // The native ad fills the screen width with a height of ceil(width × 0.695); for a
            // 1080-pixel-wide screen that is ceil(750.6) = 751.
            HippoSDKAndroid.initNativeExpressAd(this.hippoNativeExpressIds.ToArray(), UnityEngine.Screen.width, Mathf.CeilToInt(UnityEngine.Screen.width * 0.695f), nativeExpressStyle);
            // y = height / 2 (integer division) plus the height outside the safe area; for a
            // 2000-pixel screen with a 1900-pixel safe area, 1000 + 100 = 1100.
            HippoSDKAndroid.setNativeExpressPosition(AD_NATIVEEXPRESS, 0, Mathf.CeilToInt(UnityEngine.Screen.height / 2 + (UnityEngine.Screen.height - UnityEngine.Screen.safeArea.height)));

            // Callbacks are assigned before registCallBack so the SDK has them when it starts
            // forwarding events.
            HippoSDKBase.onAdload = AdLoaded;
            HippoSDKBase.onReward = AdRewarded;
            HippoSDKBase.onError = AdError;
            HippoSDKBase.onClosed = AdClosed;
            HippoSDKBase.onClicked = AdClicked;
            HippoSDKAndroid.registCallBack();
        }

        /// <summary>
        /// 广告是否加载情况，在这是提供一个默认
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public bool CheckAdLoaded(string id)
        {
            // Before the ad SDK has reported a successful init, every placement counts as not
            // loaded without asking the SDK.
            if (!this.isAdsInited)
            {
                return false;
            }
            return HippoSDKAndroid.IsLoadedAd(id);
        }
        /// <summary>
        /// Does nothing when value is false or the video is not loaded, and then no close message
        /// is sent to Lua.
        /// </summary>
        public void ShowRewardVideoAds(bool value)
        {
            LogHelper.Log(" 观看激励视频广告  : " + value);
            if (value && CheckAdLoaded(AD_REWARD_REVIVE))
            {
                HippoSDKAndroid.showVideoAd(AD_REWARD_REVIVE);
            }
        }

        /// <summary>
        /// Shows or hides the single native-express placement; unlike the rewarded video, no loaded
        /// check is made first.
        /// </summary>
        public void ShowNativeExpressAds(bool value)
        {
            LogHelper.Log(" 观看信息流广告  : " + value);
            if (value)
            {
                HippoSDKAndroid.showNativeExpressAd(AD_NATIVEEXPRESS);
            }
            else
            {
                HippoSDKAndroid.hideNativeExpressAd(AD_NATIVEEXPRESS);
            }
            
        }
        #endregion

        #region SDK 回调

        private void AdLoaded(string adType, string hippoPlacementId)
        {
            LogHelper.Log("hippo_sdk : adloaded|" + adType + "|" + hippoPlacementId);

        }

        private void AdRewarded(string hippoPlacementId, string extraJson)
        {
            LogHelper.Log("hippo_sdk : adRewarded|" + hippoPlacementId + ", extraJson:" + extraJson);

        }

        private void AdError(string adType, string errorMessage)
        {
            LogHelper.Log("hippo_sdk : AdError|" + errorMessage);
        }

         /// <summary>
         /// Forwards an ad close to Lua as "E_CLOSE_ADS" with the ad kind (0 rewarded, 1 native
         /// express) and a transaction code.
         /// </summary>
         private void AdClosed(string adType, string hippoPlacementId, string extraJson)
        {
            LogHelper.Log("hippo_sdk : AdClosed|" + hippoPlacementId + ", extraJson:" + extraJson);
            string transCode = "0";
            // transCode stays "0" when extraJson is empty, lacks the key, holds null or an empty
            // value, or fails to parse; parse errors are logged, not rethrown.
            if (!string.IsNullOrEmpty(extraJson))
            {
                try
                {
                    var hashtable = (Hashtable)MiniJSON.jsonDecode(extraJson);
                    if (hashtable.ContainsKey("transCode") && hashtable["transCode"] != null)
                    {
                        transCode = hashtable["transCode"].ToString();
                    }
                    if (string.IsNullOrEmpty(transCode))
                    {
                        transCode = "0";
                    }
                }
                catch (System.Exception e)
                {
                    LogHelper.LogException(e);
                }
            }
            // Close events of any other ad type are logged but not forwarded.
            if (adType == HippoSDKBase.ADS_TYPE_REWARDED)
            {
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLOSE_ADS", new object[] { 0, transCode });
            }
            else if (adType == HippoSDKBase.ADS_TYPE_NATIVEEXPRESS)
            {
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLOSE_ADS", new object[] { 1, transCode });
            }
        }

        /// <summary>
        /// Forwards a click to Lua as "E_CLICK_ADS" with the same 0/1 ad-kind code as AdClosed.
        /// </summary>
        private void AdClicked(string adType, string hippoPlacementId)
        {
            LogHelper.Log("hippo_sdk : AdClicked|" + adType + "|" + hippoPlacementId);
            if (adType == HippoSDKBase.ADS_TYPE_REWARDED)
            {
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLICK_ADS", new object[] { 0 });
            }
            else if (adType == HippoSDKBase.ADS_TYPE_NATIVEEXPRESS)
            {
                IManager<MessageMgr>.Instance.Send(EventMsgType.LUA, "E_CLICK_ADS", new object[] { 1 });
            }
        }
        #endregion

        #endregion

        #region  账号 SDK方法

        #region 授权和绑定账号
        /// <summary>
        /// Guest login: the local visitor data always reports success, so only nickname and
        /// headimgurl are updated; unionid and openid keep their earlier values.
        /// </summary>
        public void TryBindGuest(Action<bool> callback)
        {

            this.AuthByVisitor((Hashtable data, bool result) =>
            {
                if (result)
                {
                    LogHelper.Log("游客用户信息成功");
                    if (data.Contains("nickname"))
                    {
                        this.nickname = (string)data["nickname"];
                    }
                    if (data.Contains("headimgurl"))
                    {
                        this.headimgurl = (string)data["headimgurl"];
                    }
                    callback?.Invoke(true);
                }
                else
                {
                    callback?.Invoke(false);
                }

            });
        }

        /// <summary>
        /// Answers synchronously with a fixed avatar URL and a fixed guest nickname; no network
        /// request is made.
        /// </summary>
        private void AuthByVisitor(System.Action<Hashtable, bool> action = null)
        {
            Hashtable _data = new Hashtable();
            _data.Add("headimgurl", "http://cdn.example/headimg.jpg");
            _data.Add("nickname", "游客9527");
            if (action != null)
                action.Invoke(_data, true);
        }

        /// <summary>
        /// Starts the download coroutine and finishes at once; the outcome arrives through the
        /// callback passed to the download tool.
        /// </summary>
        IEnumerator DownloadHead(string headImageUrl, Action<bool> callback)
        {


            // On success the bytes are saved as Head.jpg and only that relative name is stored in
            // HeadUrl before settings are saved.
            Action<byte[]> task = (bytes) =>
            {
                LogHelper.Log("下载头像成功，开始保存到本地");
                //保存到本地
                IManager<AssetMgr>.Instance.SaveLocalTexture(bytes, "Head.jpg");

                GlobalSettings.Instance.Game.HeadUrl = "Head.jpg";
                GlobalSettings.Save();
                LogHelper.Log("保存到本地成功");
            };
            // Reset before starting so the tool's finished flag reflects this download.
            IManager<WWWTools>.Instance.IsFinished = false;
            StartCoroutine(IManager<WWWTools>.Instance.DowdLoad(headImageUrl, task, callback));
            yield break;


        }
        /// <summary>
        /// 下载当前头像到本地
        /// </summary>
        public void DownloadHeadToLocal(Action<bool> callback)
        {
            LogHelper.Log("开始下载头像");
            // Downloads from the connection's head URL, not from the game's HeadUrl written by the
            // save step.
            StartCoroutine(DownloadHead(GlobalSettings.Instance.Connection.HeadUrl, callback));

        }


        #endregion
        #endregion

        #region 友盟打点

        /// <summary>
        /// Set only by OnUmengAwake; SendEvent does not check it.
        /// </summary>
        bool isUmengInited = false;

        private void OnUmengAwake()
        {
            isUmengInited = true;
        }



        /// <summary>
        /// Reports an analytics event on mobile builds only; debug builds also log the event id and
        /// parameter count first.
        /// </summary>
        public void SendEvent(string eventId, string[] param)
        {
            if (GlobalSettings.Instance.Game.devType == DevType.Debug)
            {
                LogHelper.Log(string.Format("客户端友盟打点：EventId[{0} ParamLength[{1}]]", eventId, param == null ? 0 : param.Length));
            }
            if (!Application.isMobilePlatform)
                return;
            Dictionary<string, string> events = new Dictionary<string, string>();
            // With no parameters a single default pair is sent, so the event always carries at
            // least one entry.
            if (param == null || param.Length == 0)
            {
                param = new string[2];
                param[0] = "unparam";
                param[1] = 0.ToString();
            }
            if (param != null && param.Length > 0)
            {
                // Parameters are read as key/value pairs: ["a","1","b"] becomes {a:"1", b:""}, the
                // odd last key getting an empty value.
                for (int i = 0; i < param.Length; i += 2)
                {
                    if (param.Length > i + 1)
                    {
                        // Dictionary.Add throws if the same key appears twice in the parameter
                        // list.
                        events.Add(param[i], param[i + 1]);
                    }
                    else
                        events.Add(param[i], "");
                }
            }


            // The event is delivered through the ad SDK's sendEvent call.
            HippoSDKAndroid.sendEvent(eventId, events);
        }
        #endregion
    }
}
