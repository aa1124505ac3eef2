// A stand-in for the AnyThink ad SDK's Api: the SDK starts through its client, and a rewarded video
// that has loaded plays at once and rewards; one that has not loaded fails.
using System.Collections.Generic;
using AnyThinkAds.Common;

namespace AnyThinkAds.Api
{
    public interface ATSDKInitListener { }

    public interface ATGetUserLocationListener { }

    public interface ATGetAreaListener { }

    public class ATCallbackInfo { }

    public interface ATRewardedVideoListener
    {
        void onRewardedVideoAdLoaded(string placementId);
        void onRewardedVideoAdLoadFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayFail(string placementId, string code, string message);
        void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo);
        void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo);
        void onReward(string placementId, ATCallbackInfo callbackInfo);
    }

    public class ATSDKAPI
    {
        public const int PERSONALIZED = 0;

        static readonly IATSDKAPIClient client = new UnitySDKAPIClient();

        public static void initSDK(string appId, string appKey) => client.initSDK(appId, appKey);
    }

    public class ATRewardedVideo
    {
        public static readonly ATRewardedVideo Instance = new ATRewardedVideo();

        readonly HashSet<string> loaded = new HashSet<string>();
        ATRewardedVideoListener listener;

        public void setListener(ATRewardedVideoListener listener) => this.listener = listener;

        public void loadVideoAd(string placementId, Dictionary<string, string> extra)
        {
            // Every load succeeds at once and calls onRewardedVideoAdLoaded before returning. The
            // real SDK loads over the network and reports later, through onRewardedVideoAdLoaded
            // or onRewardedVideoAdLoadFail.
            loaded.Add(placementId);
            listener?.onRewardedVideoAdLoaded(placementId);
        }

        public void showAd(string placementId)
        {
            if (!loaded.Remove(placementId))
            {
                listener?.onRewardedVideoAdPlayFail(placementId, "-1", "no ad loaded");
                return;
            }
            ATCallbackInfo info = new ATCallbackInfo();
            listener?.onRewardedVideoAdPlayStart(placementId, info);
            listener?.onReward(placementId, info);
            listener?.onRewardedVideoAdPlayEnd(placementId, info);
            listener?.onRewardedVideoAdPlayClosed(placementId, true, info);
        }
    }
}
