// Stand-in for the Hippo ad SDK (NetEarnSDK), an ad service: it prints each call. Init answers
// true, and a placement counts as loaded once initialised, until it is shown. What the viewer does
// (watch, close, click) reaches the game through HippoSDKBase's delegates, called by whoever plays
// the phone.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace NetEarnSDK
{
    public class HippoNativeExpressStyle
    {
        public int radius;
    }

    public static class HippoSDKBase
    {
        public const string ADS_TYPE_REWARDED = "rewarded";
        public const string ADS_TYPE_NATIVEEXPRESS = "nativeexpress";

        public static Action<string, string> onAdload;
        public static Action<string, string> onReward;
        public static Action<string, string> onError;
        public static Action<string, string, string> onClosed;
        public static Action<string, string> onClicked;
    }

    public static class HippoSDKAndroid
    {
        private static readonly HashSet<string> loaded = new HashSet<string>();

        public static void logMode() { Print("logMode"); }
        public static void setUserId(string userId) { Print("setUserId", userId); }
        public static void setShouldVerifyRewarded() { Print("setShouldVerifyRewarded"); }
        public static void registCallBack() { Print("registCallBack"); }
        public static void showNativeExpressAd(string placementId) { Print("showNativeExpressAd", placementId); }
        public static void hideNativeExpressAd(string placementId) { Print("hideNativeExpressAd", placementId); }
        public static void setNativeExpressPosition(string placementId, int x, int y) { Print("setNativeExpressPosition", placementId, x, y); }
        public static void sendEvent(string eventId, Dictionary<string, string> events) { Print("sendEvent", eventId, events); }

        public static void init(Action<bool, string> callback)
        {
            Print("init");
            callback(true, "");
        }

        public static void initRewardedVideoAd(string[] placementIds)
        {
            Print("initRewardedVideoAd", (object)placementIds);
            loaded.UnionWith(placementIds);
        }

        public static void initNativeExpressAd(string[] placementIds, int width, int height, HippoNativeExpressStyle style)
        {
            Print("initNativeExpressAd", placementIds, width, height, "radius " + style.radius);
            loaded.UnionWith(placementIds);
        }

        public static bool IsLoadedAd(string placementId)
        {
            return loaded.Contains(placementId);
        }

        public static void showVideoAd(string placementId)
        {
            Print("showVideoAd", placementId);
            loaded.Remove(placementId);
        }

        private static void Print(string name, params object[] args)
        {
            Console.WriteLine("HippoSDK " + name + "(" + string.Join(", ", args.Select(Text)) + ")");
        }

        private static string Text(object arg)
        {
            if (arg is IEnumerable list && !(arg is string))
            {
                return "[" + string.Join(", ", list.Cast<object>().Select(Text)) + "]";
            }
            return arg is KeyValuePair<string, string> pair ? pair.Key + "=" + pair.Value : Convert.ToString(arg);
        }
    }
}
