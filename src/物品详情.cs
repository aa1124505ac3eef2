/*
 * Shows one item in a popup, with its three pictures and a text, and fills 按钮容器 with buttons that
 * change the player's bags and equipment. Each overload clears the old buttons, loads sprites from
 * 素材/物品/ by the item's names, writes the text, then adds buttons chosen by t: with 1 the buttons
 * act on a bag item, with 2 on the equipped one, and other values add none. The overload that
 * takes 突破境界 offers a single use button. Buttons are copies of the 预制体 colour templates, and most
 * actions end with 更新背包状态, which rebuilds both of the bag's lists and hides the popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 物品详情 : MonoBehaviour
{
    [SerializeField]
    private Image 底图 = null;
    [SerializeField]
    private Image 发光 = null;
    [SerializeField]
    private Image 图标 = null;
    [SerializeField]
    private Text 介绍 = null;
    [SerializeField]
    private Transform 按钮容器 = null;

    [SerializeField]
    private 广告脚本 广告;

    /// <summary>
    /// Every other overload calls this last, once the content and buttons are in place.
    /// </summary>
    public void 显示物品详情()
    {
        gameObject.SetActive(true);
    }

    private void 清理按钮()
    {
        // The count is read once into i; Unity's Destroy waits until after the current update, so
        // GetChild(j) still sees every old button during the loop.
        for (int i = 按钮容器.childCount, j = 0; j < i; j++)
        {
            Destroy(按钮容器.GetChild(j).gameObject);
        }
    }
    public void 显示物品详情(武器 w, int t = 0)
    {
        清理按钮();
        // A failed load, or an asset of another type, leaves the sprite null because of the as
        // cast.
        底图.sprite = Resources.Load(string.Format("素材/物品/{0}", w.底图), typeof(Sprite)) as Sprite;
        // The glow is shown only when w.发光 is true, but its sprite is loaded either way.
        发光.gameObject.SetActive(w.发光);
        发光.sprite = Resources.Load(string.Format("素材/物品/{0}", w.发光图), typeof(Sprite)) as Sprite;
        图标.sprite = Resources.Load(string.Format("素材/物品/{0}", w.图标), typeof(Sprite)) as Sprite;
        介绍.text = string.Format("{0}\n伤害加成：{1}\n耐久：{2}/{3}\n韧性：{4}\n价值：{5}", w.名称, w.伤害加成, w.耐久度, w.耐久度上限, w.韧性, w.价值);
        switch (t)
        {
            case 1:
                创建丢弃按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.武器背包.Remove(w);
                    更新背包状态(false);
                });
                // A weapon with no durability left gets no 装备 button.
                if (w.耐久度 > 0)
                {
                    创建黄色按钮(0).onClick.AddListener(() =>
                    {
                        // The weapon already equipped goes back to the bag before w replaces it,
                        // and only then is w removed, so no weapon is lost.
                        if (单例模式<玩家>.单例.玩家角色.武器 != null)
                        {
                            单例模式<玩家>.单例.武器背包.Add(单例模式<玩家>.单例.玩家角色.武器);
                        }
                        单例模式<玩家>.单例.玩家角色.武器 = w;
                        单例模式<玩家>.单例.武器背包.Remove(w);
                        更新背包状态(false);
                        单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
                    });
                }
                // The repair button appears only if the player has enough gold when the popup
                // opens.
                if (单例模式<玩家>.单例.黄金 >= Mathf.FloorToInt(w.价值 * 0.2f))
                {
                    创建黄色按钮(1).onClick.AddListener(() =>
                    {
                        if (w.耐久度 < w.耐久度上限)
                        {
                            // The cost is floor(价值 × 0.2) and the maximum drops by floor(max ×
                            // 0.1). Example: 价值 120 costs 24 gold, and a maximum of 100 drops by
                            // 10 to 90, with durability reset to 90.
                            单例模式<玩家>.单例.黄金 -= Mathf.FloorToInt(w.价值 * 0.2f);
                            w.耐久度上限 -= Mathf.FloorToInt(w.耐久度上限 * 0.1f);
                            w.耐久度 = w.耐久度上限;
                            单例模式<数据>.单例.首页脚本.提示(string.Format("修理成功,消耗黄金{0},减少武器耐久上限10%", Mathf.FloorToInt(w.价值 * 0.2f)));
                            更新背包状态(false);
                        }
                        else
                        {
                            单例模式<数据>.单例.首页脚本.提示("当前武器耐久已满");
                        }
                    });
                }
                // Always offered; it calls 播放广告(9) and then sets durability to the current maximum
                // without lowering it.
                创建黄色按钮(2).onClick.AddListener(() =>
                {
                    广告.播放广告(9);
                    w.耐久度 = w.耐久度上限;
                    单例模式<数据>.单例.首页脚本.提示(string.Format("完美修理武器成功"));
                    更新背包状态(false);
                });
                break;
            case 2:
                // Dropping the equipped weapon clears the slot without returning it to the bag,
                // while 卸下 below puts it back first.
                创建丢弃按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.玩家角色.武器 = null;
                    更新背包状态(false);
                    单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
                });
                创建卸下按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.武器背包.Add(w);
                    单例模式<玩家>.单例.玩家角色.武器 = null;
                    更新背包状态(false);
                    单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
                });
                if (单例模式<玩家>.单例.黄金 >= Mathf.FloorToInt(w.价值 * 0.2f))
                {
                    创建黄色按钮(1).onClick.AddListener(() =>
                    {
                        if (w.耐久度 < w.耐久度上限)
                        {
                            单例模式<玩家>.单例.黄金 -= Mathf.FloorToInt(w.价值 * 0.2f);
                            w.耐久度上限 -= Mathf.FloorToInt(w.耐久度上限 * 0.1f);
                            w.耐久度 = w.耐久度上限;
                            单例模式<数据>.单例.首页脚本.提示(string.Format("修理成功,消耗黄金{0},减少武器耐久上限10%", Mathf.FloorToInt(w.价值 * 0.2f)));
                            更新背包状态(false);
                        }
                        else
                        {
                            单例模式<数据>.单例.首页脚本.提示("当前武器耐久已满");
                        }
                    });
                }
                创建黄色按钮(2).onClick.AddListener(() =>
                {
                    广告.播放广告(9);
                    w.耐久度 = w.耐久度上限;
                    单例模式<数据>.单例.首页脚本.提示(string.Format("完美修理武器成功"));
                    更新背包状态(false);
                });
                break;
        }
        显示物品详情();
    }

    public void 显示物品详情(消耗品 w, int t = 0)
    {
        清理按钮();
        底图.sprite = Resources.Load(string.Format("素材/物品/{0}", w.底图), typeof(Sprite)) as Sprite;
        发光.gameObject.SetActive(w.发光);
        发光.sprite = Resources.Load(string.Format("素材/物品/{0}", w.发光图), typeof(Sprite)) as Sprite;
        图标.sprite = Resources.Load(string.Format("素材/物品/{0}", w.图标), typeof(Sprite)) as Sprite;
        // 种类 0, 1 and any other value each get their own text layout.
        if (w.种类 == 0)
        {
            介绍.text = string.Format("{0}\n每月增加修为：{1}\n持续时间：{2}个月\n价值：{3}\n数量：{4}", w.名称, w.每月增加修为, w.持续时间, w.价值, w.数量);
        }
        else if (w.种类 == 1)
        {
            介绍.text = string.Format("{0}\n突破值：{1}\n价值：{2}\n数量：{3}", w.名称, w.突破值, w.价值, w.数量);
        }
        else
        {
            介绍.text = string.Format("{0}\n攻击力：{1}\n价值：{2}\n数量：{3}", w.名称, w.攻击力, w.价值, w.数量);
        }
        switch (t)
        {
            case 1:
                创建丢弃按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.消耗品背包.Remove(w);
                    单例模式<数据>.单例.背包脚本.初始化物品栏();
                    更新背包状态(false);
                });
                // Only 种类 0 gets a button, labelled 装备 by 创建黄色按钮(0).
                if (w.种类 == 0)
                {
                    创建黄色按钮(0).onClick.AddListener(() =>
                    {
                        // The equipped 灵石 is the same object as the bag entry, and its remaining
                        // time is reset to the full 持续时间.
                        单例模式<玩家>.单例.玩家角色.灵石 = w;
                        单例模式<玩家>.单例.玩家角色.灵石.剩余持续时间 = 单例模式<玩家>.单例.玩家角色.灵石.持续时间;
                        单例模式<数据>.单例.游戏首页脚本.更新玩家修为();
                        w.数量--;
                        // At zero the stack leaves the bag, while the 灵石 slot still refers to it.
                        if (w.数量 <= 0)
                        {
                            单例模式<玩家>.单例.消耗品背包.Remove(w);
                        }
                        更新背包状态(false);
                    });
                }
                break;
            case 2:
                创建丢弃按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.玩家角色.灵石 = null;
                    单例模式<数据>.单例.游戏首页脚本.更新玩家修为();
                    单例模式<数据>.单例.背包脚本.初始化装备栏();
                    更新背包状态(false);
                });
                break;
        }
        显示物品详情();
    }

    public void 显示物品详情(消耗品 w, 突破境界 突破)
    {
        清理按钮();
        底图.sprite = Resources.Load(string.Format("素材/物品/{0}", w.底图), typeof(Sprite)) as Sprite;
        发光.gameObject.SetActive(w.发光);
        发光.sprite = Resources.Load(string.Format("素材/物品/{0}", w.发光图), typeof(Sprite)) as Sprite;
        图标.sprite = Resources.Load(string.Format("素材/物品/{0}", w.图标), typeof(Sprite)) as Sprite;
        介绍.text = string.Format("{0}\n突破值：{1}\n价值：{2}", w.名称, w.突破值, w.价值);
        // Button type 3 falls to the default label 使用.
        创建黄色按钮(3).onClick.AddListener(() =>
        {
            // The value is cast to int before it is added to 突破基本值.
            单例模式<玩家>.单例.突破相关.突破基本值 += (int)w.突破值;
            w.数量--;
            if (w.数量 <= 0)
            {
                单例模式<玩家>.单例.消耗品背包.Remove(w);
            }
            // This path hides the popup itself and asks 突破 to refresh its odds, without calling
            // 更新背包状态.
            gameObject.SetActive(false);
            突破.更新概率();
        });
        显示物品详情();
    }

    public void 显示物品详情(材料 w, int t = 0)
    {
        清理按钮();
        底图.sprite = Resources.Load(string.Format("素材/物品/{0}", w.底图), typeof(Sprite)) as Sprite;
        发光.gameObject.SetActive(w.发光);
        发光.sprite = Resources.Load(string.Format("素材/物品/{0}", w.发光图), typeof(Sprite)) as Sprite;
        图标.sprite = Resources.Load(string.Format("素材/物品/{0}", w.图标), typeof(Sprite)) as Sprite;
        if (w.材料种类 == 0)
        {
            介绍.text = string.Format("{0}\n价值：{1}\n数量：{2}", w.名称, w.价值, w.数量);
        }
        else
        {
            介绍.text = string.Format("{0}\n价值：{1}\n数量：{2}", w.名称, w.价值, w.数量);
        }
        // Materials get only a 丢弃 button, and only when shown from the bag with t equal to 1.
        if (t == 1)
        {
            创建丢弃按钮().onClick.AddListener(() =>
            {
                单例模式<玩家>.单例.材料背包.Remove(w);
                单例模式<数据>.单例.背包脚本.初始化物品栏();
                更新背包状态(false);
            });
        }
        显示物品详情();
    }
    public void 显示物品详情(功法 w, int t = 0) 
    {
        清理按钮();
        底图.sprite = Resources.Load(string.Format("素材/物品/{0}", w.底图), typeof(Sprite)) as Sprite;
        发光.gameObject.SetActive(w.发光);
        发光.sprite = Resources.Load(string.Format("素材/物品/{0}", w.发光图), typeof(Sprite)) as Sprite;
        图标.sprite = Resources.Load(string.Format("素材/物品/{0}", w.图标), typeof(Sprite)) as Sprite;
        介绍.text = string.Format("{0}\n攻击力：{1}\n消耗：{2}\n当前层数：{3}/{4}\n当前突破概率：{5}%\n下一层攻击力增长：{6}%\n下一层消耗增长：{7}%\n价值：{8}", w.名称, w.攻击力, w.消耗, w.当前层数, w.最高可修炼层数, w.当前突破概率, w.每层攻击增长, w.每层消耗增长, w.价值);
        switch (t)
        {
            case 1:
                创建丢弃按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.功法背包.Remove(w);
                    单例模式<数据>.单例.背包脚本.初始化物品栏();
                    更新背包状态(false);
                });
                创建黄色按钮(0).onClick.AddListener(() =>
                {
                    // w becomes the equipped 功法 and leaves the bag.
                    单例模式<玩家>.单例.玩家角色.功法 = w;
                    单例模式<玩家>.单例.功法背包.Remove(w);
                    更新背包状态(false);
                    单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
                });
                break;
            case 2:
                创建丢弃按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.玩家角色.功法 = null;
                    单例模式<数据>.单例.背包脚本.初始化装备栏();
                    更新背包状态(false);
                });
                创建卸下按钮().onClick.AddListener(() =>
                {
                    单例模式<玩家>.单例.玩家角色.功法 = null;
                    单例模式<玩家>.单例.功法背包.Add(w);
                    更新背包状态(false);
                    单例模式<数据>.单例.游戏首页脚本.更新玩家面板();
                });
                break;
        }
        显示物品详情();
    }
    private void 更新背包状态(bool b)
    {
        // Both lists are rebuilt, since an action can move an item between the equipped slots and
        // the bag.
        单例模式<数据>.单例.背包脚本.初始化装备栏();
        单例模式<数据>.单例.背包脚本.初始化物品栏();
        // Every caller passes false, so each action closes the popup.
        gameObject.SetActive(b);
    }

    private Button 创建丢弃按钮()
    {
        // Copies go under 按钮容器, so the next 清理按钮 removes them.
        GameObject go = Instantiate(Resources.Load("预制体/红色按钮", typeof(GameObject)) as GameObject, 按钮容器);
        // Child 0 of the template must be its Text label, as the host's templates are built.
        go.transform.GetChild(0).GetComponent<Text>().text = "丢弃";
        return go.GetComponent<Button>();
    }

    private Button 创建黄色按钮(int t)
    {
        GameObject go = Instantiate(Resources.Load("预制体/黄色按钮", typeof(GameObject)) as GameObject, 按钮容器);
        // 0 gives 装备, 1 gives 瑕疵修理, 2 gives 完美修理（广告）, and any other value gives 使用.
        go.transform.GetChild(0).GetComponent<Text>().text = t switch { 0 => "装备", 1 => "瑕疵修理", 2 => "完美修理（广告）", _ => "使用", };
        return go.GetComponent<Button>();
    }
    private Button 创建卸下按钮()
    {
        // The 卸下 button is a copy of the blue template, relabelled the same way.
        GameObject go = Instantiate(Resources.Load("预制体/蓝色按钮", typeof(GameObject)) as GameObject, 按钮容器);
        go.transform.GetChild(0).GetComponent<Text>().text = "卸下";
        return go.GetComponent<Button>();
    }
}
