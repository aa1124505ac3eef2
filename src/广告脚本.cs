/*
 * Grants in-game rewards for watched rewarded videos through the AnyThink SDK. Start initialises
 * the SDK and preloads the placement. 播放广告 records which reward to give, shows the ad and at once
 * requests another. The nested listener is registered once and keeps a back reference to this
 * component. Only its onReward callback acts, switching on the recorded 广告类型.
 */
using System.Collections.Generic;
using UnityEngine;
using AnyThinkAds.Api;

public class 广告脚本 : MonoBehaviour
{
    public ATCallbackListener listen;
    public int 广告类型;
    public class ATCallbackListener : ATRewardedVideoListener
    {
        public 广告脚本 广告;
        public void onRewardedVideoAdLoaded(string placementId)
        {
        }

        public void onRewardedVideoAdLoadFail(string placementId, string code, string message)
        {
            
        }

        public void onRewardedVideoAdPlayStart(string placementId, ATCallbackInfo callbackInfo)
        {

        }

        public void onRewardedVideoAdPlayEnd(string placementId, ATCallbackInfo callbackInfo)
        {

        }

        public void onRewardedVideoAdPlayFail(string placementId, string code, string message)
        {

        }

        public void onRewardedVideoAdPlayClosed(string placementId, bool isReward, ATCallbackInfo callbackInfo)
        {
            
        }

        public void onRewardedVideoAdPlayClicked(string placementId, ATCallbackInfo callbackInfo)
        {
        }

        public void onReward(string placementId, ATCallbackInfo callbackInfo)
        {
            // 广告类型 is read when the reward arrives, so it reflects the most recent 播放广告 call.
            switch (广告.广告类型) {
                case 0:
                    // Case 0 overwrites the base stats with fixed values instead of adding to
                    // them.
                    单例模式<玩家>.单例.玩家角色.血量上限 = 100;
                    单例模式<玩家>.单例.玩家角色.血量 = 100;
                    单例模式<玩家>.单例.玩家角色.战力 = 10;
                    单例模式<玩家>.单例.玩家角色.速度 = 20;
                    单例模式<玩家>.单例.玩家角色._寿命 = 1212;
                    单例模式<数据>.单例.选择天赋脚本.刷新属性();
                    单例模式<数据>.单例.首页脚本.提示("基础属性已拉满");
                    break;
                case 1:单例模式<玩家>.单例.玩家角色.战力 += 50;
                    单例模式<数据>.单例.选择天赋脚本.刷新属性();
                    单例模式<数据>.单例.首页脚本.提示("战力属性+50"); break;
                case 2:
                    单例模式<玩家>.单例.玩家角色.血量上限 += 500;
                    单例模式<玩家>.单例.玩家角色.血量 += 500;
                    单例模式<数据>.单例.选择天赋脚本.刷新属性();
                    单例模式<数据>.单例.首页脚本.提示("血量上限+500"); break;
                case 3:单例模式<玩家>.单例.玩家角色.速度 += 30;
                    单例模式<数据>.单例.选择天赋脚本.刷新属性();
                    单例模式<数据>.单例.首页脚本.提示("速度属性+30"); break;
                case 4:单例模式<玩家>.单例.玩家角色._寿命 += 1200;
                    单例模式<数据>.单例.选择天赋脚本.刷新属性();
                    单例模式<数据>.单例.首页脚本.提示("寿命+100年"); break;
                case 5:
                    // Case 5 adds gold without calling 更新黄金, unlike case 6, which also refreshes
                    // the gold display.
                    单例模式<玩家>.单例.黄金 += 10000;
                    单例模式<数据>.单例.首页脚本.提示("获得黄金10000两");
                    break;
                case 6:
                    单例模式<玩家>.单例.黄金 += 10000;
                    单例模式<数据>.单例.游戏首页脚本.更新黄金();
                    单例模式<数据>.单例.首页脚本.提示("获得黄金10000两");
                    break;
                case 7: 单例模式<数据>.单例.年事已高脚本.再活十年(); break;
                case 8:
                    // Case 8 refills health and 灵力 to their caps and opens the battle result with
                    // 2; case 9 does nothing.
                    单例模式<玩家>.单例.玩家角色.血量 = 单例模式<玩家>.单例.玩家角色.血量上限;
                    单例模式<玩家>.单例.玩家角色.灵力 = 单例模式<玩家>.单例.玩家角色.灵力上限;
                    单例模式<数据>.单例.战斗脚本.打开战斗结果(2);
                    break;
                case 9:
                    break;
            }
        }
    }
    void Start()
    {
        //初始化sdk
        ATSDKAPI.initSDK(appid, appkey);
        //加载视频广告
        LoadVideo(广告位);
    }
    public string appid = "激励视频app";
    public string appkey = "激励视频key";
    public string 广告位 = "激励视频广告位";
    /// <summary>
    /// 加载视频广告
    /// </summary>
    public void LoadVideo(string id)
    {
        //设置回调监听
        if (listen == null)
        {
            listen = new ATCallbackListener();
            ATRewardedVideo.Instance.setListener(listen);
            listen.广告 = this;
        }
        // An empty extras dictionary, so no extra load options are passed.
        Dictionary<string, string> ext = new Dictionary<string, string>();
        //id为在TopOn平台上申请到的推广位id
        ATRewardedVideo.Instance.loadVideoAd(id, ext);
    }

    /// <summary>
    /// 播放视频广告
    /// </summary>
    public void 播放广告(int v)
    {
        广告类型 = v;
        //id为在TopOn平台上申请到的推广位id
        ATRewardedVideo.Instance.showAd(广告位);
        // Requests another video right after showing, so the next call has one loading.
        LoadVideo(广告位);
    }
}
