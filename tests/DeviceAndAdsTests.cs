/*
 * Exercises the SDK manager's device id, ad, event and head-image calls through the Phone base,
 * whose NewSdk builds a manager and whose printed log collects each logged SDK call. Messages sent
 * to Lua are caught by a listener added in the constructor, so tests can compare the exact
 * sequence of names and arguments. Each test sets the platform, screen, settings or files it
 * relies on before building or calling the manager.
 */
using System;
using System.Collections.Generic;
using System.IO;
using NetEarnSDK;
using UnityEngine;
using Xunit;

namespace ValsaTor.Tests
{
    public class DeviceAndAdsTests : Phone
    {
        /// <summary>
        /// Lua messages in arrival order, each stored as the name, a space, then the arguments
        /// joined by commas, such as "E_CLOSE_ADS 0,T1".
        /// </summary>
        private readonly List<string> lua = new List<string>();

        public DeviceAndAdsTests()
        {
            // xUnit builds a new instance for every test, so this list starts empty in each test;
            // the listener only records and never replies.
            IManager<MessageMgr>.Instance.AddListener(EventMsgType.LUA, (name, args) => lua.Add(name + " " + string.Join(",", args)));
        }

        [Fact]
        public void DeviceIdIsTheDevicesOwnAndIsKept()
        {
            // The first read fixes the id, so changing the device identifier afterwards must not
            // change what GetPhoneIMEI returns.
            SystemInfo.deviceUniqueIdentifier = "860123045678901";
            SdkManager sdk = NewSdk();
            Assert.Equal("860123045678901", sdk.GetPhoneIMEI());
            SystemInfo.deviceUniqueIdentifier = "860000000000000";
            Assert.Equal("860123045678901", sdk.GetPhoneIMEI());
        }

        /// <summary>
        /// A four-digit id on Android, or any id off mobile, is replaced by a generated one. The
        /// pattern only checks that the id ends in ten digits, and a second read must return the
        /// same value.
        /// </summary>
        [Theory]
        [InlineData(RuntimePlatform.Android, "1234")]
        [InlineData(RuntimePlatform.LinuxEditor, "860123045678901")]
        public void DeviceIdIsGeneratedForAShortIdOrOffMobileAndKept(RuntimePlatform platform, string deviceId)
        {
            Application.platform = platform;
            SystemInfo.deviceUniqueIdentifier = deviceId;
            SdkManager sdk = NewSdk();
            string id = sdk.GetPhoneIMEI();
            Assert.NotEqual(deviceId, id);
            Assert.Matches("[0-9]{10}$", id);
            Assert.Equal(id, sdk.GetPhoneIMEI());
        }

        [Fact]
        public void HippoInitialSetsTheUserSizeAndPosition()
        {
            // The expected numbers come from these settings: a 1080 by 2340 screen with a safe
            // area 2262 high gives an ad 1080 wide and 751 high, placed at 0, 1248. Changing any
            // of these settings changes the logged values.
            GlobalSettings.Instance.Connection.UserId = "u42";
            Screen.width = 1080;
            Screen.height = 2340;
            Screen.safeArea = new Rect(0, 0, 1080, 2262);
            NewSdk().HippoInitial();
            string log = printed.ToString();
            Assert.Contains("HippoSDK setUserId(u42)", log);
            Assert.Contains("HippoSDK initRewardedVideoAd([YOUR_REWARD_VIDEO_PLACEMENT_ID])", log);
            Assert.Contains("HippoSDK initNativeExpressAd([YOUR_NATIVE_EXPRESS_PLACEMENT_ID], 1080, 751, radius 20)", log);
            Assert.Contains("HippoSDK setNativeExpressPosition(YOUR_NATIVE_EXPRESS_PLACEMENT_ID, 0, 1248)", log);
            Assert.Contains("HippoSDK registCallBack()", log);
        }

        [Fact]
        public void RewardedVideoIsShownAndItsCloseAndClickReachLua()
        {
            SdkManager sdk = NewSdk();
            sdk.HippoInitial();
            sdk.ShowRewardVideoAds(true);
            Assert.Contains("HippoSDK showVideoAd(YOUR_REWARD_VIDEO_PLACEMENT_ID)", printed.ToString());
            // These calls simulate ad callbacks. The rewarded type reaches Lua as 0, and the close
            // also carries the transCode read from the extra JSON.
            HippoSDKBase.onClicked(HippoSDKBase.ADS_TYPE_REWARDED, "r");
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_REWARDED, "r", "{\"transCode\":\"T1\"}");
            Assert.Equal(new[] { "E_CLICK_ADS 0", "E_CLOSE_ADS 0,T1" }, lua);
        }

        [Fact]
        public void RewardedVideoIsNotShownWhenNotAskedNotLoadedOrNotInitialised()
        {
            // Neither an uninitialised manager nor a false flag may log a show.
            NewSdk().ShowRewardVideoAds(true);
            SdkManager sdk = NewSdk();
            sdk.HippoInitial();
            sdk.ShowRewardVideoAds(false);
            Assert.DoesNotContain("showVideoAd", printed.ToString());
            // Two shows in a row log only once, because after the first show the ad is no longer
            // loaded; one occurrence splits the log into two parts.
            sdk.ShowRewardVideoAds(true);
            sdk.ShowRewardVideoAds(true);
            Assert.Equal(2, printed.ToString().Split("HippoSDK showVideoAd(").Length);
        }

        [Theory]
        [InlineData("")]
        [InlineData("{}")]
        [InlineData("{\"transCode\":\"\"}")]
        [InlineData("not json")]
        public void AdCloseGivesTransCodeZeroWhenExtraJsonHasNone(string extraJson)
        {
            // Empty, missing, blank and unparsable extra JSON all fall back to transCode 0.
            NewSdk().HippoInitial();
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_REWARDED, "r", extraJson);
            Assert.Equal(new[] { "E_CLOSE_ADS 0,0" }, lua);
        }

        [Fact]
        public void NativeExpressAdIsShownHiddenAndItsCloseAndClickReachLua()
        {
            SdkManager sdk = NewSdk();
            sdk.HippoInitial();
            sdk.ShowNativeExpressAds(true);
            sdk.ShowNativeExpressAds(false);
            Assert.Contains("HippoSDK showNativeExpressAd(YOUR_NATIVE_EXPRESS_PLACEMENT_ID)", printed.ToString());
            Assert.Contains("HippoSDK hideNativeExpressAd(YOUR_NATIVE_EXPRESS_PLACEMENT_ID)", printed.ToString());
            // Native express ads reach Lua as type 1, while rewarded ads use 0.
            HippoSDKBase.onClicked(HippoSDKBase.ADS_TYPE_NATIVEEXPRESS, "n");
            HippoSDKBase.onClosed(HippoSDKBase.ADS_TYPE_NATIVEEXPRESS, "n", "{\"transCode\":\"N1\"}");
            Assert.Equal(new[] { "E_CLICK_ADS 1", "E_CLOSE_ADS 1,N1" }, lua);
        }

        [Fact]
        public void HeadImageIsDownloadedSavedAndRecorded()
        {
            // The source is a local file URL, so the download goes through the file branch of WWW
            // and is finished before the callback is checked.
            string source = Path.Combine(Application.persistentDataPath, "server-head.jpg");
            File.WriteAllBytes(source, new byte[] { 1, 2, 3 });
            GlobalSettings.Instance.Connection.HeadUrl = new Uri(source).AbsoluteUri;
            bool result = false;
            NewSdk().DownloadHeadToLocal(ok => result = ok);
            // On success the bytes land in Head.jpg, the game settings record the bare file name,
            // and the settings are written to GlobalSettings.json.
            Assert.True(result);
            Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "Head.jpg")));
            Assert.Equal("Head.jpg", GlobalSettings.Instance.Game.HeadUrl);
            Assert.Contains("\"HeadUrl\":\"Head.jpg\"", File.ReadAllText(Path.Combine(Application.persistentDataPath, "GlobalSettings.json")));
        }

        [Fact]
        public void FailedHeadDownloadGivesFalseAndChangesNothing()
        {
            GlobalSettings.Instance.Game.HeadUrl = "old.jpg";
            GlobalSettings.Instance.Connection.HeadUrl = new Uri(Path.Combine(Application.persistentDataPath, "missing.jpg")).AbsoluteUri;
            // This is nullable so that a callback that never runs fails Assert.False instead of
            // passing.
            bool? result = null;
            NewSdk().DownloadHeadToLocal(ok => result = ok);
            Assert.False(result);
            Assert.Equal("old.jpg", GlobalSettings.Instance.Game.HeadUrl);
            Assert.False(File.Exists(Path.Combine(Application.persistentDataPath, "Head.jpg")));
        }

        /// <summary>
        /// The params are read as key and value pairs; a trailing key with no value is paired with
        /// an empty value.
        /// </summary>
        [Theory]
        [InlineData(new[] { "level", "3" }, "[level=3]")]
        [InlineData(new[] { "level", "3", "mode" }, "[level=3, mode=]")]
        public void SendEventPairsTheParams(string[] param, string events)
        {
            NewSdk().SendEvent("e1", param);
            Assert.Contains("HippoSDK sendEvent(e1, " + events + ")", printed.ToString());
        }

        [Fact]
        public void SendEventSendsNothingOffMobile()
        {
            // Off mobile the manager skips the SDK call entirely.
            Application.platform = RuntimePlatform.LinuxEditor;
            NewSdk().SendEvent("e1", new[] { "level", "3" });
            Assert.DoesNotContain("sendEvent", printed.ToString());
        }
    }
}
