/*
 * Runs a turn-based battle panel between a player 角色 and an enemy 角色. 打开战斗场景 fills both sides'
 * texts, sliders and equipment slots, and 回合开始 runs one round as a coroutine. A round has four
 * steps, one frame apart: the two extra actions in speed order, then the player's normal attack,
 * then the enemy's. The player picks the extra action with toggles and 选择敌人额外行动 picks the enemy's.
 * Damage goes through 扣血, which updates the bars, wears weapons and calls 计算双方血量; that clears the
 * shared 战斗中 flag and opens the result panel once a side reaches zero HP, and each later step then
 * skips.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 战斗面板 : MonoBehaviour
{
    /// <summary>
    /// Each toggle's index is used as the action code listed below, because the listener in
    /// 更新玩家可选操作按钮 stores the toggled index directly. The array order must match those codes.
    /// </summary>
    [SerializeField] Toggle[] 玩家可选操作按钮数组;
    /// <summary>
    /// Reset to 0 on opening, and forced back to 0 when 功法 or 武器 is unavailable, when the weapon
    /// breaks, or when an escape succeeds.
    /// </summary>
    int 玩家本回合要进行的操作 = 0;
    int 敌人本回合要进行的操作 = 0;
    // 0 = 普通攻击 
    // 1 = 使用功法
    // 2 = 使用闪耀灵晶
    // 3 = 使用武器
    // 4 = 逃跑
    // 5 = 更换装备
    [SerializeField] Text 回合文本;
    /// <summary>
    /// Filled by index: 0 name and realm, 1 战力, 2 速度, 3 HP text, 4 灵力 text.
    /// </summary>
    [SerializeField] Text[] 敌人文本;
    /// <summary>
    /// [0] is the HP slider and [1] the 灵力 slider; 扣血 and 扣蓝 also rewrite the Text on child 3 of
    /// these sliders.
    /// </summary>
    [SerializeField] Slider[] 敌人红蓝;
    /// <summary>
    /// Slots are 0 武器, 1 功法, 2 灵石. Child 0 of each slot holds the Button and frame Image, and its
    /// children 0 and 1 are the glow and icon images.
    /// </summary>
    [SerializeField] Transform[] 敌人装备;
    [SerializeField] Text[] 玩家文本;
    [SerializeField] Slider[] 玩家红蓝;
    [SerializeField] Transform[] 玩家装备;
    角色 玩家角色;
    角色 敌人角色;
    /// <summary>
    /// Set to 1 on opening and incremented only after a full round ends with the battle still
    /// running.
    /// </summary>
    int 回合 = 0;
    [SerializeField] GameObject 战斗提示文本;
    /// <summary>
    /// The red bar trails the green one: initialisation snaps it to the green bar's size, and 缓慢扣血
    /// shrinks it back toward the green width.
    /// </summary>
    [SerializeField] RectTransform 玩家红色血条;
    [SerializeField] RectTransform 玩家绿色血条;
    [SerializeField] RectTransform 敌人红色血条;
    [SerializeField] RectTransform 敌人绿色血条;

    [SerializeField] 广告脚本 广告;
    /// <summary>
    /// Floating texts that are still rising. 提示字显示 adds and removes them, and 关闭战斗场景 destroys any
    /// left over. The list is recreated on each opening and must exist before a round starts.
    /// </summary>
    List<GameObject> 战斗结束后还在的提示文本;
    [SerializeField] GameObject 战斗结果面板;
    [SerializeField] Text[] 战斗结果;
    [SerializeField] Transform 战斗结果按钮;
    /// <summary>
    /// Checked before every combat step and floating text. It is cleared when a side dies, on a
    /// successful escape and on closing, so a running round stops acting partway through.
    /// </summary>
    bool 战斗中 = false;
    // 0 失败
    // 1 胜利
    // 2 逃走



    public void 打开战斗场景(角色 我方, 角色 敌方)
    {
        // 在打开战斗界面的时候开启战斗状态
        战斗中 = true;
        // 筛选玩家和敌人
        玩家角色 = 我方;
        敌人角色 = 敌方;
        // 重置回合信息
        回合 = 1;
        // Clearing both choices here stops a previous battle's action from carrying over.
        玩家本回合要进行的操作 = 0;
        敌人本回合要进行的操作 = 0;
        // 更新本回合的操作
        更新玩家可选操作按钮();
        // 初始化敌方信息
        初始化敌人(敌人角色);
        // 初始化玩家信息
        初始化玩家(玩家角色);
        // 更新回合信息
        更新回合();
        // 开启显示
        this.gameObject.SetActive(true);
        战斗结果面板.SetActive(false);
        战斗结束后还在的提示文本 = new List<GameObject>();
    }


    void 更新回合()
    {
        回合文本.text = string.Format("第{0}回合", 回合);
    }

    /// <summary>
    /// 禁用掉一些玩家不一定会有的操作选项
    /// </summary>
    void 更新玩家可选操作按钮()
    {
        //// 第一次默认普通攻击
        玩家可选操作按钮数组[玩家本回合要进行的操作].isOn = true;
        //// 默认不可用
        玩家可选操作按钮数组[1].gameObject.SetActive(单例模式<玩家>.单例.玩家角色.功法 != null);
        ////// 如果不可用，则把玩家回合的选项设置为普通攻击
        if (单例模式<玩家>.单例.玩家角色.功法 == null && 玩家本回合要进行的操作 == 1) 玩家本回合要进行的操作 = 0;
        //// 默认不可用
        玩家可选操作按钮数组[3].gameObject.SetActive(单例模式<玩家>.单例.玩家角色.武器 != null);
        ////// 如果不可用，则把玩家回合的选项设置为普通攻击
        if (单例模式<玩家>.单例.玩家角色.武器 == null && 玩家本回合要进行的操作 == 3) 玩家本回合要进行的操作 = 0;


        int count = 玩家可选操作按钮数组.Length;
        // The listeners are rebound at the end of every round, so they are removed first to keep
        // handlers from stacking. The loop index is copied into 下标 so each lambda captures its own
        // value and not the shared loop variable.
        for (int i = 0; i < count; i++)
        {
            // 赋值给Int
            int 下标 = i;
            // 先移除所有监听
            玩家可选操作按钮数组[下标].onValueChanged.RemoveAllListeners();
            // 添加监听
            // 赋值给这个下标所对应的玩家的回合行动
            玩家可选操作按钮数组[下标].onValueChanged.AddListener((b) =>
            {
                // Only a toggle switching on changes the choice; switching off leaves the stored
                // action unchanged.
                if (b == true)
                {
                    玩家本回合要进行的操作 = 下标;
                }
            });
        }

    }

    /// <summary>
    /// Each slot with an item gets art plus one click listener showing that item's details. An
    /// empty slot gets the grey frame with no listener.
    /// </summary>
    void 初始化敌人(角色 d)
    {
        敌人文本[0].text = string.Format("{0}({1})", d.名称, d.大境界名称);
        敌人文本[1].text = string.Format("战斗力：{0}", d.战力);
        敌人文本[2].text = string.Format("速度：{0}", d.速度);
        敌人文本[3].text = string.Format("{0}/{1}", d.血量, d.血量上限);
        敌人文本[4].text = string.Format("{0}/{1}", d.灵力, d.灵力上限);


        敌人红蓝[0].minValue = 0;
        敌人红蓝[1].minValue = 0;
        // maxValue is set before value because a Slider clamps value to its current range. With an
        // old max of 100 and new HP of 300, setting value first would leave 100.
        敌人红蓝[0].maxValue = d.血量上限;
        敌人红蓝[1].maxValue = d.灵力上限;


        敌人红蓝[0].value = d.血量;
        敌人红蓝[1].value = d.灵力;
        // Matching the red bar to the green bar's size means the battle starts with no red gap.
        敌人红色血条.sizeDelta = new Vector2(敌人绿色血条.rect.width, 敌人绿色血条.rect.height);
        if (d.武器 != null)
        {
            武器 w = d.武器;
            更新装备栏(敌人装备[0], w.底图, w.发光图, w.图标, w.发光);
            // 更新装备栏 has just removed all listeners, so this is the slot's only handler; it
            // captures w, the item shown.
            敌人装备[0].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
            {
                // 打开物品详情
                单例模式<数据>.单例.物品详情脚本.显示物品详情(w, 0);
            });
        }
        else
        {
            更新装备栏(敌人装备[0]);
        }

        if (d.功法 != null)
        {
            功法 g = d.功法;
            更新装备栏(敌人装备[1], g.底图, g.发光图, g.图标, g.发光);
            敌人装备[1].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
            {
                // 打开物品详情
                单例模式<数据>.单例.物品详情脚本.显示物品详情(g, 0);
            });
        }
        else
        {
            更新装备栏(敌人装备[1]);
        }

        if (d.灵石 != null)
        {
            消耗品 x = d.灵石;
            更新装备栏(敌人装备[2], x.底图, x.发光图, x.图标, x.发光);
            敌人装备[2].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
            {
                // 打开物品详情
                单例模式<数据>.单例.物品详情脚本.显示物品详情(x, 1);
            });
        }
        else
        {
            更新装备栏(敌人装备[2]);

        }
    }

    /// <summary>
    /// Same layout and rules as 初始化敌人, applied to the player's widgets.
    /// </summary>
    void 初始化玩家(角色 d)
    {
        玩家文本[0].text = string.Format("{0}({1})", d.名称, d.大境界名称);
        玩家文本[1].text = string.Format("战斗力：{0}", d.战力);
        玩家文本[2].text = string.Format("速度：{0}", d.速度);
        玩家文本[3].text = string.Format("{0}/{1}", d.血量, d.血量上限);
        玩家文本[4].text = string.Format("{0}/{1}", d.灵力, d.灵力上限);


        玩家红蓝[0].minValue = 0;
        玩家红蓝[1].minValue = 0;
        玩家红蓝[0].maxValue = d.血量上限;
        玩家红蓝[1].maxValue = d.灵力上限;


        玩家红蓝[0].value = d.血量;
        玩家红蓝[1].value = d.灵力;
        玩家红色血条.sizeDelta = new Vector2(玩家绿色血条.rect.width, 玩家绿色血条.rect.height);
        if (d.武器 != null)
        {
            武器 w = d.武器;
            更新装备栏(玩家装备[0], w.底图, w.发光图, w.图标, w.发光);
            玩家装备[0].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
            {
                // 打开物品详情
                单例模式<数据>.单例.物品详情脚本.显示物品详情(w, 1);
            });
        }
        else
        {
            更新装备栏(玩家装备[0]);
        }

        if (d.功法 != null)
        {
            功法 g = d.功法;
            更新装备栏(玩家装备[1], g.底图, g.发光图, g.图标, g.发光);
            玩家装备[1].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
            {
                // 打开物品详情
                单例模式<数据>.单例.物品详情脚本.显示物品详情(g, 0);
            });
        }
        else
        {
            更新装备栏(玩家装备[1]);
        }

        if (d.灵石 != null)
        {
            消耗品 x = d.灵石;
            更新装备栏(玩家装备[2], x.底图, x.发光图, x.图标, x.发光);
            玩家装备[2].GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
            {
                // 打开物品详情
                单例模式<数据>.单例.物品详情脚本.显示物品详情(x, 0);
            });
        }
        else
        {
            更新装备栏(玩家装备[2]);
        }
    }

    /// <summary>
    /// Frame, glow and icon sprites load from Resources under 素材/物品/; a name that is not found
    /// yields a null sprite. The glow child shows only when 发光 is true, and the icon is always
    /// shown.
    /// </summary>
    void 更新装备栏(Transform t, string 底图, string 发光图, string 图标, bool 发光)
    {
        t.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        t.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 底图, typeof(Sprite)) as Sprite;
        t.GetChild(0).GetChild(0).gameObject.SetActive(发光);
        t.GetChild(0).GetChild(1).gameObject.SetActive(true);
        t.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 发光图, typeof(Sprite)) as Sprite;
        t.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 图标, typeof(Sprite)) as Sprite;
    }
    /// <summary>
    /// Empty-slot variant: grey frame, glow and icon hidden, and no click handler left.
    /// </summary>
    void 更新装备栏(Transform t)
    {
        t.GetChild(0).GetComponent<Button>().onClick.RemoveAllListeners();
        t.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/道具框灰色", typeof(Sprite)) as Sprite;
        t.GetChild(0).GetChild(0).gameObject.SetActive(false);
        t.GetChild(0).GetChild(1).gameObject.SetActive(false);
    }


    /// <summary>
    /// HP is checked first, so a round never starts in a battle that is already decided.
    /// </summary>
    public void 回合开始()
    {
        // 检查下双方血量
        计算双方血量();
        // 敌人选择本回合操作
        敌人本回合要进行的操作 = 选择敌人额外行动();
        // 执行回合内操作
        if (玩家角色.速度 >= 敌人角色.速度)
        {
            // Ties go to the player: speeds of 10 and 10 run order 0, where the player's extra
            // action comes first.
            StartCoroutine(战斗过程(0));
        }
        else
        {
            StartCoroutine(战斗过程(1));
        }

    }

    /// <summary>
    /// v only reorders the two extra actions; normal attacks always go player first, then enemy.
    /// The loop still yields one frame per step after the battle ends, but every step is skipped.
    /// </summary>
    IEnumerator 战斗过程(int v)
    {
        for (int i = 0; i < 4; i++)
        {
            if (战斗中)
            {
                switch (v)
                {
                    case 0:
                        switch (i)
                        {
                            case 0:
                                额外行动(玩家本回合要进行的操作, 玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0], 玩家红蓝[1], 敌人红蓝[1]);
                                break;
                            case 1:
                                额外行动(敌人本回合要进行的操作, 敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0], 敌人红蓝[1], 玩家红蓝[1]);
                                break;
                            case 2:
                                普攻(玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0]);
                                break;
                            case 3:
                                普攻(敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0]);
                                break;
                        }
                        break;
                    case 1:
                        switch (i)
                        {
                            case 0:
                                额外行动(敌人本回合要进行的操作, 敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0], 敌人红蓝[1], 玩家红蓝[1]);
                                break;
                            case 1:
                                额外行动(玩家本回合要进行的操作, 玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0], 玩家红蓝[1], 敌人红蓝[1]);
                                break;
                            case 2:
                                普攻(玩家角色, 敌人角色, 玩家红蓝[0], 敌人红蓝[0]);
                                break;
                            case 3:
                                普攻(敌人角色, 玩家角色, 敌人红蓝[0], 玩家红蓝[0]);
                                break;
                        }
                        break;
                }
            }
            yield return null;
        }
        // Refreshing the toggles after the round lets a weapon that broke this round hide its
        // option before the next choice.
        if (战斗中)
        {
            回合++;
            更新回合();
            // 更新玩家可选行动
            更新玩家可选操作按钮();
        }
    }

    /// <summary>
    /// 战力比 is the defender's 战力 over the attacker's. 破招 happens with chance 0.5 − ratio/100 and
    /// deals the attacker's full 战力 to the defender. Otherwise 挡反 happens with chance 0.1 +
    /// ratio/100 and deals the defender's full 战力 to the attacker. Otherwise both sides take 20% of
    /// the other's 战力 (招架).
    /// </summary>
    void 普攻(角色 攻击, 角色 被攻击, Slider 攻击方血条, Slider 被攻击方血条)
    {
        if (攻击.血量 <= 0 || 被攻击.血量 <= 0)
        {
            return;
        }

        // 计算概率
        long value;
        float 战力比 = ((float)被攻击.战力 / 攻击.战力);

        // Example: attacker 1000, defender 500 gives a ratio of 0.5, so 破招 has chance 0.495, then
        // 挡反 0.105 on the second roll.
        float v1 = Mathf.Clamp(0.5f - 战力比 / 100f, 0, 1);
        if (Random.Range(0f, 1f) <= v1)
        {
            //破招
            value = 攻击.战力;
            if(战斗中) StartCoroutine(提示字显示(string.Format("破招-{0}", value), 被攻击方血条));
            扣血(被攻击, value, 被攻击方血条);
            return;
        }

        float v2 = 0.1f + 战力比 / 100f;
        if (Random.Range(0f, 1f) <= v2)
        {
            //挡反
            value = 被攻击.战力;
            if (战斗中) StartCoroutine(提示字显示(string.Format("挡反-{0}", value), 攻击方血条));
            扣血(攻击, value, 攻击方血条);
            return;
        }
        //招架
        value = (long)(攻击.战力 * 0.2f);
        if (战斗中) StartCoroutine(提示字显示(string.Format("招架-{0}", value), 被攻击方血条));
        扣血(被攻击, (long)Mathf.Clamp(value, 0, 被攻击.血量), 被攻击方血条);
        value = (long)(被攻击.战力 * 0.2f);
        if (战斗中) StartCoroutine(提示字显示(string.Format("招架-{0}", value), 攻击方血条));
        扣血(攻击, value, 攻击方血条);
    }

    /// <summary>
    /// Damage is clamped to the current HP, so HP stops at 0: with HP 150 and v 200, HP drops by
    /// 150. The animation to run is picked by 角色类型. The end check at the bottom means any hit can
    /// end the battle mid-round.
    /// </summary>
    void 扣血(角色 被攻击, long v, Slider 血条)
    {
        被攻击.血量 -= (long)Mathf.Clamp(v, 0, 被攻击.血量);
        血条.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0}/{1}", 被攻击.血量, 被攻击.血量上限);
        血条.value = 被攻击.血量;
        if (被攻击.角色类型 == "玩家")
        {
            StartCoroutine(缓慢扣血(玩家红色血条, 玩家绿色血条));
        }
        else
        {
            StartCoroutine(缓慢扣血(敌人红色血条, 敌人绿色血条));
        }

        if (被攻击.武器 != null)
        {
            // Wear uses the unclamped v: with v 200, 韧性 50 and 耐久度 100, the wear of 150 clamps to
            // 100 and durability ends at 0.
            被攻击.武器.耐久度 -= (int)Mathf.Clamp(v - 被攻击.武器.韧性, 0, 被攻击.武器.耐久度);
        }

        计算双方血量();
    }

    IEnumerator 缓慢扣血(RectTransform r1, RectTransform r2)
    {
        // The gap is measured once. Ten steps 0.1 s apart each remove a tenth, so a gap of 80
        // shrinks by 8 per step over about a second. Each step is capped at the remaining gap, so
        // red never goes narrower than green.
        float 一共要减少 = r1.rect.width - r2.rect.width;

        float 每次减少 = 一共要减少 / 10;
        for (int i = 0; i < 10; i++)
        {
            r1.sizeDelta = r1.sizeDelta - new Vector2(Mathf.Clamp(每次减少, 0, r1.rect.width - r2.rect.width), 0);
            yield return new WaitForSeconds(0.1f);
        }
    }

    void 计算双方血量()
    {
        // The enemy is checked first, so if both reach 0 together the result is victory, and
        // clearing 战斗中 blocks the defeat branch.
        if (战斗中 && 敌人角色.血量 <= 0)
        {
            打开战斗结果(1);
            战斗中 = false;
        }

        if (战斗中 && 玩家角色.血量 <= 0)
        {
            打开战斗结果(0);
            战斗中 = false;
        }
    }

    /// <summary>
    /// 功法 is chosen when either HP or 灵力 covers its cost, since 额外行动 pays from 灵力 when that is
    /// enough and from HP otherwise. Example: cost 30, HP 20, 灵力 40 gives 1. Next comes the weapon
    /// if its durability is above 0; 0 means no extra action.
    /// </summary>
    int 选择敌人额外行动()
    {
        if (敌人角色.功法 != null)
        {
            if (敌人角色.血量 >= 敌人角色.功法.消耗 || 敌人角色.灵力 >= 敌人角色.功法.消耗)
            {
                return 1;
            }
        }
        if (敌人角色.武器 != null && 敌人角色.武器.耐久度 > 0)
        {
            return 3;
        }
        return 0;
    }


    void 额外行动(int v, 角色 我方, 角色 敌方, Slider 我方血条, Slider 敌方血条, Slider 我方蓝条, Slider 敌方蓝条)
    {
        if (我方.血量 <= 0 || 敌方.血量 <= 0)
        {
            return;
        }
        // Code 0 leaves value at 0 and does nothing, because normal attacks run as separate steps.
        long value = 0;
        switch (v)
        {
            case 0:
                break;
            case 1:
                // Damage lands before the cost is paid, so the cost is taken even if the target
                // has just died.
                int 消耗 = 我方.功法.消耗;
                value = 我方.功法.攻击力;
                if (战斗中) StartCoroutine(提示字显示(string.Format("功法-{0}", value), 敌方血条));
                扣血(敌方, value, 敌方血条);
                if (我方.灵力 >= 消耗)
                {
                    扣蓝(我方, 消耗, 我方蓝条);
                }
                else
                {
                    扣血(我方, 消耗, 我方血条);
                }
                break;
            case 2:
                // Always reads the player's consumable bag, whichever side acts. The first item
                // with 种类 2 sets the damage, or 0 if there is none.
                int count = 单例模式<玩家>.单例.消耗品背包.Count;
                for (int i = 0; i < count; i++)
                {
                    if (单例模式<玩家>.单例.消耗品背包[i].种类 == 2)
                    {
                        value = 单例模式<玩家>.单例.消耗品背包[i].攻击力;
                        break;
                    }
                }
                if (战斗中) StartCoroutine(提示字显示(string.Format("符咒-{0}", value), 敌方血条));
                扣血(敌方, value, 敌方血条);
                break;
            case 3:
                // Example: 伤害加成 12 deals 60. Self-wear then uses the same formula as 扣血: value
                // minus 韧性, clamped to the remaining durability.
                value = 我方.武器.伤害加成*5;
                if (战斗中) StartCoroutine(提示字显示(string.Format("武器-{0}", value), 敌方血条));
                扣血(敌方, value, 敌方血条);

                我方.武器.耐久度 -= (int)Mathf.Clamp(value - 我方.武器.韧性, 0, 我方.武器.耐久度);
                if (我方.武器.耐久度 <= 0)
                {
                    // A broken player weapon goes to 武器背包, and the action resets to 0 because the
                    // option will be hidden next round.
                    if (我方.角色类型 == "玩家")
                    {
                        单例模式<玩家>.单例.武器背包.Add(我方.武器);
                        单例模式<数据>.单例.首页脚本.提示("您的武器已报废");
                        玩家本回合要进行的操作 = 0;
                    }
                    我方.武器 = null;
                }
                break;
            case 4:
                // Escape chance is 0.5 plus the speed ratio over 100, so a ratio of 2 gives 0.52.
                float v1 = 我方.速度 / 敌方.速度 / 100f + 0.5f;
                bool 逃跑成功 = Random.Range(0f, 1f) <= v1;
                逃跑(逃跑成功);
                break;
            case 5:
                换装();
                break;
        }
    }

    /// <summary>
    /// Clamped so 灵力 never goes below 0; the text and value are rewritten the same way as in 扣血.
    /// </summary>
    void 扣蓝(角色 我方, int 消耗, Slider 蓝条)
    {
        我方.灵力 -= (long)Mathf.Clamp(消耗, 0, 我方.灵力);
        蓝条.transform.GetChild(3).GetComponent<Text>().text = string.Format("{0}/{1}", 我方.灵力, 我方.灵力上限);
        蓝条.value = 我方.灵力;
    }

    void 换装()
    {
    }

    /// <summary>
    /// A success stops the battle before calling 打开战斗结果(2), which closes the panel and saves. A
    /// failure floats 逃跑失败 above the player's HP slider.
    /// </summary>
    void 逃跑(bool 逃跑结果)
    {
        if (逃跑结果)
        {
            玩家本回合要进行的操作 = 0;
            战斗中 = false;
            打开战斗结果(2);
        }
        else
        {
            if(战斗中) StartCoroutine(提示字显示("逃跑失败", 玩家红蓝[0]));
        }
    }

    IEnumerator 提示字显示(string str, Slider slider)
    {
        // The text is parented to the slider so it appears over that side's bar.
        GameObject 提示文本 = Instantiate(战斗提示文本, slider.transform);
        战斗结束后还在的提示文本.Add(提示文本);
        提示文本.GetComponent<Text>().text = str;
        // The text rises one unit per step for 50 steps, waiting at least 0.01 s each time, before
        // removing and destroying itself.
        for (int i = 0; i < 50; i++)
        {
            提示文本.GetComponent<RectTransform>().anchoredPosition += Vector2.up;
            yield return new WaitForSeconds(0.01f);
        }
        战斗结束后还在的提示文本.Remove(提示文本);
        Destroy(提示文本);
    }



    /// <summary>
    /// Deactivating this object stops its coroutines, so rising texts would never reach their own
    /// Destroy; the list lets them be destroyed here.
    /// </summary>
    void 关闭战斗场景()
    {
        if (战斗结束后还在的提示文本.Count > 0)
        {
            for (int i = 0; i < 战斗结束后还在的提示文本.Count; i++)
            {
                Destroy(战斗结束后还在的提示文本[i]);
            }
        }
        战斗中 = false;
        战斗结果面板.SetActive(false);
        this.gameObject.SetActive(false);
    }

    public void 打开战斗结果(int v)
    {
        string[] result = { "失败", "胜利", "逃跑成功" };
        战斗结果面板.SetActive(true);
        战斗结果[0].text = result[v];
        // Destroy takes effect at the end of the frame, so with the count taken up front
        // GetChild(i) still finds every old button.
        int count = 战斗结果按钮.childCount;
        for (int i = 0; i < count; i++)
        {
            Destroy(战斗结果按钮.GetChild(i).gameObject);
        }
        // The restart button deletes the save named by the 存档 PlayerPrefs key, updates the
        // deceased list and shows save selection. The revive button refills HP to max and closes
        // the panel.
        if (v == 0)
        {
            // 提示
            战斗结果[1].text = string.Format("你选择的游戏难度是：({0})\n这一世，你获得了{1}积分",单例模式<玩家>.单例.难度名称, 单例模式<玩家>.单例.评分);
            单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
            // 按钮设置（开局、看广告复活）
            GameObject 开局 = Instantiate(Resources.Load("预制体/蓝色按钮", typeof(GameObject)) as GameObject, 战斗结果按钮);
            开局.transform.GetChild(0).GetComponent<Text>().text = "重新开始";
            开局.GetComponent<Button>().onClick.AddListener(delegate
            {
                关闭战斗场景();
                单例模式<数据>.单例.游戏首页脚本.gameObject.SetActive(false);
                存档类.删档(PlayerPrefs.GetString("存档"));
                存档类.更新已故列表();
                单例模式<数据>.单例.存档脚本.初始化选择存档面板();

            });
            GameObject 广告 = Instantiate(Resources.Load("预制体/黄色按钮", typeof(GameObject)) as GameObject, 战斗结果按钮);
            广告.transform.GetChild(0).GetComponent<Text>().text = "这不得看个广告复活";
            广告.GetComponent<Button>().onClick.AddListener(delegate
            {
                // this. is needed because the local button variable 广告 hides the field of the same
                // name.
                this.广告.播放广告(9);
                玩家角色.血量 = 玩家角色.血量上限;
                关闭战斗场景();
                单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
            });
        }
        if (v == 1)
        {
            long 奖励 = 敌人角色.奖励;
            武器 武器 = 敌人角色.武器;
            string s = string.Format("获得{0}两黄金\n", 奖励);
            单例模式<玩家>.单例.黄金 += 奖励;
            // Range(0, 100) returns 0 to 99, so <= 50 matches 51 values: a 51% drop chance when
            // the enemy holds a weapon.
            if (UnityEngine.Random.Range(0, 100) <= 50 && 武器 != null)
            {
                s += string.Format("获得{0}\n", 武器.名称);
                单例模式<玩家>.单例.武器背包.Add(武器);
            }
            战斗结果[1].text = string.Format(s);
            // 按钮设置，确定按钮
            单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
            GameObject 确定 = Instantiate(Resources.Load("预制体/黄色按钮", typeof(GameObject)) as GameObject, 战斗结果按钮);
            确定.transform.GetChild(0).GetComponent<Text>().text = "确定";
            确定.GetComponent<Button>().onClick.AddListener(delegate
            {
                关闭战斗场景();
            });
            // A win saves to the slot named by the 存档 PlayerPrefs key, after gold and any drop are
            // added.
            存档类.存档(PlayerPrefs.GetString("存档"));
        }
        if (v == 2)
        {
            // 直接关闭显示
            关闭战斗场景();
            单例模式<数据>.单例.首页脚本.提示("逃跑成功");
            存档类.存档(PlayerPrefs.GetString("存档"));
        }
    }
}
