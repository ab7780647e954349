/*
 * Drives the SDK manager's startup and login paths through the Phone base. There NewSdk builds a
 * manager, printed holds each logged SDK call, and Post delivers a callback with a status, an
 * action and optional JSON data. A WeChat login needs Initial first, then two callbacks in order,
 * authorisation and then user info, before its own callback fires.
 */
using System.Collections.Generic;
using Xunit;

namespace ValsaTor.Tests
{
    public class LoginTests : Phone
    {
        [Fact]
        public void AwakeReadsTheVersionThroughTheJavaBridge()
        {
            SdkManager sdk = NewSdk();
            Assert.Same(sdk, SdkManager.Instance);
            Assert.Equal("7", sdk.VersionCode);
            Assert.Equal("1.0.7", sdk.VersionName);
            Assert.Contains("com.tools.device.AppUtils.Init(UnityEngine.AndroidJavaObject)", printed.ToString());
        }

        [Fact]
        public void InitialStartsBuglyAndShareSdkWithTheWeChatTable()
        {
            // Release mode must turn debug off. The setting is put back to Debug before the
            // asserts, so a failing assertion cannot leave Release in place for later tests.
            GlobalSettings.Instance.Game.devType = DevType.Release;
            NewSdk().Initial();
            GlobalSettings.Instance.Game.devType = DevType.Debug;
            string log = printed.ToString();
            Assert.Contains("Bugly ConfigDebugMode(False)", log);
            Assert.Contains("Bugly InitWithAppId(", log);
            // The platform table is logged as JSON keyed by "22" and holds the WeChat app id and
            // secret.
            Assert.Contains("ShareSDK SetPlatformConfig({\"22\":{", log);
            Assert.Contains("\"AppId\":\"YOUR_WECHAT_APP_ID\"", log);
            Assert.Contains("\"AppSecret\":\"YOUR_WECHAT_APP_SECRET\"", log);
        }

        [Fact]
        public void WeChatLoginFillsTheUserAndSendsEvent10003()
        {
            SdkManager sdk = NewSdk();
            sdk.Initial();
            bool? result = null;
            sdk.TryBindWechat(ok => result = ok);
            Assert.Contains("ShareSDK Authorize(1, WeChat)", printed.ToString());
            // A successful authorisation (status 1, action 1) makes the manager request user info
            // as request 2. The user-info reply (action 8) then fills the four fields and sends
            // event 10003.
            Post(sdk, 1, 1);
            Assert.Contains("ShareSDK GetUserInfo(2, WeChat)", printed.ToString());
            Post(sdk, 1, 8, "{\"nickname\":\"小明\",\"unionid\":\"u1\",\"openid\":\"o1\",\"headimgurl\":\"h1\"}");
            Assert.True(result);
            Assert.Equal(new[] { "小明", "u1", "o1", "h1" }, new[] { sdk.nickname, sdk.unionid, sdk.openid, sdk.headimgurl });
            Assert.Contains("HippoSDK sendEvent(10003, [unparam=0])", printed.ToString());
        }

        [Theory]
        [InlineData(1, 2)]
        [InlineData(1, 3)]
        [InlineData(8, 2)]
        [InlineData(8, 3)]
        public void WeChatLoginThatFailsOrIsCancelledAtEitherStepGivesFalse(int action, int status)
        {
            SdkManager sdk = NewSdk();
            sdk.Initial();
            bool? result = null;
            sdk.TryBindWechat(ok => result = ok);
            // For action 8 the authorisation has to succeed first, so the failure or cancel lands
            // on the user-info step.
            if (action == 8)
            {
                Post(sdk, 1, 1);
            }
            Post(sdk, status, action);
            Assert.False(result);
        }

        [Fact]
        public void CallbackRoutesEachActionAndStatusToItsHandler()
        {
            SdkManager sdk = NewSdk();
            List<string> got = new List<string>();
            // Statuses 1, 2 and 3 map to Success, Fail and Cancel. Actions 1, 2, 6, 8 and 9 map to
            // the auth, friends, follow, user and share handlers. Status 4 and action 3 reach no
            // handler, so seven posts give five records.
            SdkManager.EventHandler Record(string name) => (reqID, state, type, data) => got.Add(name + " " + state);
            sdk.authHandler = Record("auth");
            sdk.getFriendsHandler = Record("friends");
            sdk.followFriendHandler = Record("follow");
            sdk.showUserHandler = Record("user");
            sdk.shareHandler = Record("share");
            Post(sdk, 1, 1);
            Post(sdk, 1, 2);
            Post(sdk, 3, 6);
            Post(sdk, 2, 8);
            Post(sdk, 2, 9);
            Post(sdk, 4, 1);
            Post(sdk, 1, 3);
            Assert.Equal(new[] { "auth Success", "friends Success", "follow Cancel", "user Fail", "share Fail" }, got);
        }

        [Fact]
        public void WeChatTokensReachShareSdk()
        {
            SdkManager sdk = NewSdk();
            sdk.Initial();
            // Both token calls pass their arguments unchanged to the logged ShareSDK call.
            sdk.sendWXRefreshTokenMethod("r1");
            sdk.sendWXRequestTokenMehtod("o1", "t1");
            Assert.Contains("ShareSDK sendWXRefreshToken(r1)", printed.ToString());
            Assert.Contains("ShareSDK sendWXRequestToken(o1, t1)", printed.ToString());
        }

        [Fact]
        public void GuestLoginSetsTheGuestProfile()
        {
            SdkManager sdk = NewSdk();
            bool result = false;
            // Guest login completes within the call, with no ShareSDK callback, and sets a fixed
            // nickname and head URL.
            sdk.TryBindGuest(ok => result = ok);
            Assert.True(result);
            Assert.Equal("游客9527", sdk.nickname);
            Assert.Equal("http://cdn.example/headimg.jpg", sdk.headimgurl);
        }
    }
}
