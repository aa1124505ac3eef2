/*
 * Drives the main game screen: it mirrors the singleton player's cultivation, stats, age and gold
 * into UI text and sliders, and advances time. 更新游戏首页场景 rebuilds the draw and breakthrough objects
 * before refreshing the panels, the market and the card pool. 年龄增长 is the monthly tick; 休息 calls
 * it, then refills the card pool, restores some health and spiritual power, and saves. Market
 * stock is rolled per map with cumulative weight tables held by the 数据 singleton, and is
 * regenerated on every twelfth month.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class 游戏首页 : MonoBehaviour {
    [SerializeField] private Text 当前境界;
    [SerializeField] private Text 每日增加修为;
    [SerializeField] private Text 当前经验;
    [SerializeField] private Button 突破按钮;
    [SerializeField] private Slider 修为条;
    [SerializeField] private Text 玩家名称;
    [SerializeField] private Text 玩家战力;
    [SerializeField] private Text 玩家速度;
    [SerializeField] private Text 玩家血量;
    [SerializeField] private Text 玩家灵力;
    [SerializeField] private Text 玩家寿命;
    [SerializeField] private Text 玩家黄金;
    [SerializeField] private Slider 玩家血量图;
    [SerializeField] private Slider 玩家灵力图;
    [SerializeField] private Text 所在地图文本;
    [SerializeField] private Transform 卡池容器;
    [SerializeField] private Text 冒险模式文本;
    [SerializeField] private Toggle 冒险模式按钮;
    [SerializeField] private Transform 抽卡概率文本容器;
    [SerializeField] private 物品详情 物品详情;
    [SerializeField] private 战斗面板 战斗;
    [SerializeField] private 年事已高 年事已高脚本;
    public bool 休息按钮可点击;

    /// <summary>
    /// Registers this screen and its detail and battle panels on the 数据 singleton so other scripts
    /// can reach them.
    /// </summary>
    void Start() {
        单例模式<数据>.单例.游戏首页脚本 = this;
        单例模式<数据>.单例.物品详情脚本 = 物品详情;
        单例模式<数据>.单例.战斗脚本 = 战斗;
    }
    public void 更新游戏首页场景() {
        gameObject.SetActive(true);
        // A new 抽卡 must exist before 初始化卡池 runs, because that method sets its 可抽卡 flag.
        单例模式<玩家>.单例.玩家抽卡 = new 抽卡();
        // The breakthrough rules are looked up by the current major realm, so they are rebuilt
        // whenever the scene is refreshed.
        单例模式<玩家>.单例.突破相关 = new 突破(单例模式<数据>.单例.突破相关列表[单例模式<玩家>.单例.玩家角色.大境界]);
        单例模式<玩家>.单例.玩家抽卡.初始化抽卡概率();
        更新玩家面板();
        更新玩家修为();
        更新市场商品();
        初始化卡池();
    }

    public void 更新玩家修为() {
        当前境界.text = 单例模式<玩家>.单例.玩家角色.大境界名称 + 单例模式<玩家>.单例.玩家角色.小境界名称;
        if (单例模式<玩家>.单例.玩家角色.灵石 != null) {
            每日增加修为.text = "+" + 单例模式<玩家>.单例.玩家角色.灵石.每月增加修为 + "/月";
        } else {
            每日增加修为.text = "+0/月";
        }
        当前经验.text = 单例模式<玩家>.单例.当前修为 + "/" + 单例模式<玩家>.单例.突破相关.突破所需修为;
        // Major realm 17 hides the breakthrough button entirely; below that, the button is enabled
        // only once cultivation reaches the requirement.
        突破按钮.gameObject.SetActive(单例模式<玩家>.单例.玩家角色.大境界 != 17);
        突破按钮.interactable = 单例模式<玩家>.单例.当前修为 >= 单例模式<玩家>.单例.突破相关.突破所需修为;
        修为条.minValue = 0;
        修为条.maxValue = 单例模式<玩家>.单例.突破相关.突破所需修为;
        修为条.value = 单例模式<玩家>.单例.当前修为;
    }
    public void 更新玩家面板() {
        角色 当前玩家 = 单例模式<玩家>.单例.玩家角色;
        玩家名称.text = "姓名：" + 当前玩家.名称 + "(" + 单例模式<玩家>.单例.玩家角色.大境界名称 + ")";
        玩家战力.text = "战斗力：" + 当前玩家.战力;
        玩家速度.text = "速度：" + 当前玩家.速度;
        玩家血量.text = 当前玩家.血量 + "/" + 当前玩家.血量上限;
        玩家灵力.text = 当前玩家.灵力 + "/" + 当前玩家.灵力上限;
        更新年龄UI();
        更新黄金();
        冒险模式按钮.isOn = 单例模式<玩家>.单例.冒险模式;
        所在地图文本.text = 单例模式<玩家>.单例.所在地图名称;
        玩家血量图.minValue = 0;
        玩家灵力图.minValue = 0;
        玩家血量图.maxValue = 当前玩家.血量上限;
        玩家灵力图.maxValue = 当前玩家.灵力上限;

        玩家血量图.value = 当前玩家.血量;
        玩家灵力图.value = 当前玩家.灵力;
    }
    /// <summary>
    /// Advances age by t months, where t defaults to one. It applies the technique's monthly
    /// breakthrough chance and the spirit stone's monthly cultivation, then either opens the
    /// old-age panel or may restock the market.
    /// </summary>
    public void 年龄增长(int t = 1) {
        单例模式<玩家>.单例.玩家角色._年龄 += t;

        if (单例模式<玩家>.单例.玩家角色.功法 != null) {
            单例模式<玩家>.单例.玩家角色.功法.当前突破概率 += 单例模式<玩家>.单例.玩家角色.功法.每月增长突破概率;
            单例模式<玩家>.单例.玩家角色.功法.突破();
            更新玩家面板();
        }
        if (单例模式<玩家>.单例.玩家角色.灵石 != null) {
            单例模式<玩家>.单例.当前修为 += 单例模式<玩家>.单例.玩家角色.灵石.每月增加修为;
            更新玩家修为();
            单例模式<数据>.单例.首页脚本.提示("通过灵石获得修为" + 单例模式<玩家>.单例.玩家角色.灵石.每月增加修为);
            // A spirit stone lasts a fixed number of months and is removed once its remaining
            // duration reaches zero.
            单例模式<玩家>.单例.玩家角色.灵石.剩余持续时间--;
            if (单例模式<玩家>.单例.玩家角色.灵石.剩余持续时间 <= 0) {
                单例模式<玩家>.单例.玩家角色.灵石 = null;
            }
        }
        // Once the lifespan is exceeded, only the old-age panel opens and the market is not
        // restocked that tick.
        if (单例模式<玩家>.单例.玩家角色._年龄 > 单例模式<玩家>.单例.玩家角色._寿命) {
            年事已高脚本.打开面板();
        } else if (单例模式<玩家>.单例.玩家角色._年龄 % 12 == 0 || t >= 12) {
            更新市场商品();
        }
        更新年龄UI();
    }

    public void 更新黄金() {
        玩家黄金.text = "黄金：" + 单例模式<玩家>.单例.黄金;
    }
    public void 更新年龄UI() {
        玩家寿命.text = "寿命：" + 单例模式<玩家>.单例.玩家角色.年龄 + "/" + 单例模式<玩家>.单例.玩家角色.寿命;
    }

    public void 休息() {
        if (休息按钮可点击) {
            年龄增长();
            if (单例模式<玩家>.单例.玩家角色.寿元耗尽()) {
                游戏结束(0);
            } else {
                // Rest re-enables all ten card slots before the pool visuals are reset from those
                // flags.
                for (int i = 0; i < 10; i++) {
                    单例模式<玩家>.单例.卡池[i] = true;
                }
                初始化卡池();

                // Recovers 10% of the maximum, clamped to the missing amount. For example, with a
                // maximum of 1000 and a current value of 950, floor(100) is clamped to 50.
                long 血量增量 = (long)Mathf.Clamp(Mathf.FloorToInt(单例模式<玩家>.单例.玩家角色.血量上限 * 0.1f), 0, 单例模式<玩家>.单例.玩家角色.血量上限 - 单例模式<玩家>.单例.玩家角色.血量);
                long 灵力增量 = (long)Mathf.Clamp(Mathf.FloorToInt(单例模式<玩家>.单例.玩家角色.灵力上限 * 0.1f), 0, 单例模式<玩家>.单例.玩家角色.灵力上限 - 单例模式<玩家>.单例.玩家角色.灵力);
                单例模式<玩家>.单例.玩家角色.血量 += 血量增量;
                单例模式<玩家>.单例.玩家角色.灵力 += 灵力增量;
                单例模式<数据>.单例.首页脚本.提示("你的血量和灵力有所恢复");
                存档类.存档(PlayerPrefs.GetString("存档"));
            }
            更新玩家面板();
        } else {
            单例模式<数据>.单例.首页脚本.提示("请等待卡牌翻转结束");
        }
    }

    /// <summary>
    /// Each child of the container reads the flag at the same index in 卡池, so the container must
    /// not have more children than that array has entries.
    /// </summary>
    public void 初始化卡池() {
        for (int i = 0, length = 卡池容器.childCount; i < length; i++) {
            卡池容器.GetChild(i).GetComponent<卡片>().回到初始状态(单例模式<玩家>.单例.卡池[i]);
        }
        单例模式<玩家>.单例.玩家抽卡.可抽卡 = true;
    }
    public void 游戏结束(int t) {

    }

    public void 切换冒险模式() {
        单例模式<玩家>.单例.冒险模式 = 冒险模式按钮.isOn;
        // Probabilities are recomputed after the flag is stored, so the draw picks up the new
        // mode.
        单例模式<玩家>.单例.玩家抽卡.初始化抽卡概率();
        if (冒险模式按钮.isOn) {
            单例模式<数据>.单例.首页脚本.提示("黄红灰黑卡出现概率翻倍");
        } else {
            单例模式<数据>.单例.首页脚本.提示("黄红灰黑卡恢复原概率");
        }

    }
    public void 点开抽卡概率面板() {
        string[] text = new string[7]{
            "抽中概率：@\n超多灵石，修为，矿石，药草，极品以下。",
            "抽中概率：@\n大量灵石，修为，矿石，药草，上品以下。",
            "抽中概率：@（保底10中1）\n较多灵石，修为，矿石，药草，中品以下。",
            "抽中概率：@\n少量灵石，修为，矿石，药草，下品以下。",
            "抽中概率：@\n遭遇较弱的敌人。",
            "抽中概率：@\n遭遇较强的敌人。",
            "抽中概率：@\n遭遇恐怖的敌人。"
        };
        // Maps each display row to an index in 抽卡概率. For example, row 0 shows 抽卡概率[5] in place of
        // the "@".
        int[] 卡片类型 = new int[7] { 5, 4, 3, 6, 2, 1, 0 };

        for (int i = 0; i < 7; i++) {
            抽卡概率文本容器.GetChild(i).Find("Text").GetComponent<Text>().text = text[i].Replace("@", 单例模式<玩家>.单例.玩家抽卡.抽卡概率[卡片类型[i]].ToString());
        }
    }
    /// <summary>
    /// Replaces all four market lists with ten freshly rolled items each for the current map.
    /// </summary>
    private void 更新市场商品() {
        int 地图 = 单例模式<玩家>.单例.所在地图;
        单例模式<玩家>.单例.市场武器列表 = new List<武器>();
        单例模式<玩家>.单例.市场消耗品列表 = new List<消耗品>();
        单例模式<玩家>.单例.市场材料列表 = new List<材料>();
        单例模式<玩家>.单例.市场功法列表 = new List<功法>();
        for (int i = 0; i < 10; i++) {
            单例模式<玩家>.单例.市场武器列表.Add(根据地图生成武器(地图));
            单例模式<玩家>.单例.市场消耗品列表.Add(根据地图生成消耗品(地图));
            单例模式<玩家>.单例.市场材料列表.Add(根据地图生成材料(地图));
            单例模式<玩家>.单例.市场功法列表.Add(根据地图生成功法(地图));
        }
    }
    /// <summary>
    /// Roulette selection over row 地图 of the weight table. With weights 0.6, 0.3, 0.1 and a roll of
    /// 0.75, the running sum first reaches the roll at 0.9, giving index 1. If the weights sum
    /// below the roll, a default weapon is returned.
    /// </summary>
    public 武器 根据地图生成武器(int 地图) {
        float 概率 = UnityEngine.Random.Range(0f, 1f);
        float 概率累计 = 0;
        int 品质, 类型;
        int 数组长度 = 单例模式<数据>.单例.市场武器生成规则.GetLength(1);
        for (int i = 0; i < 数组长度; i++) {
            概率累计 += 单例模式<数据>.单例.市场武器生成规则[地图, i];
            if (概率 <= 概率累计) {
                品质 = 单例模式<数据>.单例.市场武器品质[地图, i];
                类型 = 单例模式<数据>.单例.市场武器类型[地图, i];
                return new 武器(品质, 类型);
            }
        }
        return new 武器();
    }
    public 功法 根据地图生成功法(int 地图) {
        float 概率 = UnityEngine.Random.Range(0f, 1f);
        float 概率累计 = 0;
        int 品质, 类型;
        int 数组长度 = 单例模式<数据>.单例.市场功法生成规则.GetLength(1);
        for (int i = 0; i < 数组长度; i++) {
            概率累计 += 单例模式<数据>.单例.市场功法生成规则[地图, i];
            if (概率 <= 概率累计) {
                品质 = 单例模式<数据>.单例.市场功法品质[地图, i];
                类型 = 单例模式<数据>.单例.市场功法类型[地图, i];
                return new 功法(品质, 类型);
            }
        }
        return new 功法();
    }

    /// <summary>
    /// The running sum carries across the spirit stone, pill and talisman tables, so all three rows
    /// share one 0–1 range. The table that catches the roll decides the kind code 0, 1 or 2 passed
    /// to the constructor.
    /// </summary>
    public 消耗品 根据地图生成消耗品(int 地图) {
        float 概率 = UnityEngine.Random.Range(0f, 1f);
        float 概率累计 = 0;
        int 品质, 类型;
        int 数组长度1 = 单例模式<数据>.单例.市场灵石生成规则.GetLength(1);
        int 数组长度2 = 单例模式<数据>.单例.市场丹药生成规则.GetLength(1);
        int 数组长度3 = 单例模式<数据>.单例.市场符箓生成规则.GetLength(1);
        for (int i = 0; i < 数组长度1; i++) {
            概率累计 += 单例模式<数据>.单例.市场灵石生成规则[地图, i];
            if (概率 <= 概率累计) {
                品质 = 单例模式<数据>.单例.市场灵石品质[地图, i];
                类型 = 单例模式<数据>.单例.市场灵石类型[地图, i];
                return new 消耗品(0, 品质, 类型);
            }
        }
        for (int i = 0; i < 数组长度2; i++) {
            概率累计 += 单例模式<数据>.单例.市场丹药生成规则[地图, i];
            if (概率 <= 概率累计) {
                品质 = 单例模式<数据>.单例.市场丹药品质[地图, i];
                类型 = 单例模式<数据>.单例.市场丹药类型[地图, i];
                return new 消耗品(1, 品质, 类型);
            }
        }
        for (int i = 0; i < 数组长度3; i++) {
            概率累计 += 单例模式<数据>.单例.市场符箓生成规则[地图, i];
            if (概率 <= 概率累计) {
                品质 = 单例模式<数据>.单例.市场符箓品质[地图, i];
                类型 = 单例模式<数据>.单例.市场符箓类型[地图, i];
                return new 消耗品(2, 品质, 类型);
            }
        }
        // If no table catches the roll, the kind is random among 0, 1 and 2.
        return new 消耗品(UnityEngine.Random.Range(0, 3));
    }

    public 材料 根据地图生成材料(int 地图) {
        float 概率 = UnityEngine.Random.Range(0f, 1f);
        float 概率累计 = 0;
        int 品质, 类型;
        int 数组长度1 = 单例模式<数据>.单例.市场矿石生成规则.GetLength(1);
        int 数组长度2 = 单例模式<数据>.单例.市场药草生成规则.GetLength(1);
        for (int i = 0; i < 数组长度1; i++) {
            概率累计 += 单例模式<数据>.单例.市场矿石生成规则[地图, i];
            if (概率 <= 概率累计) {
                品质 = 单例模式<数据>.单例.市场矿石品质[地图, i];
                类型 = 单例模式<数据>.单例.市场矿石类型[地图, i];
                // List.Find returns null when no ore matches both quality and type.
                return 单例模式<数据>.单例.矿石列表.Find(e => e.品质 == 品质 && e.类型 == 类型);
            }
        }
        for (int i = 0; i < 数组长度2; i++) {
            概率累计 += 单例模式<数据>.单例.市场药草生成规则[地图, i];
            if (概率 <= 概率累计) {
                品质 = 单例模式<数据>.单例.市场药草品质[地图, i];
                类型 = 单例模式<数据>.单例.市场药草类型[地图, i];
                return 单例模式<数据>.单例.药草列表.Find(e => e.品质 == 品质 && e.类型 == 类型);
            }
        }
        // Fallback when the ore and herb weights sum below the roll: any entry of 材料列表, chosen
        // uniformly.
        return 单例模式<数据>.单例.材料列表[UnityEngine.Random.Range(0, 单例模式<数据>.单例.材料列表.Count)];
    }
    public void 回首页() {
        // Saves under the slot name stored in PlayerPrefs "存档" before hiding the screen.
        存档类.存档(PlayerPrefs.GetString("存档"));
        gameObject.SetActive(false);
    }
    public void 看广告拿钱() {
        单例模式<玩家>.单例.黄金 += 10000;
        更新黄金();
    }
}
