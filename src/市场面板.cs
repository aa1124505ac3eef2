/*
 * Runs a market panel that lists market stock to buy or the player's own bag items to sell, across
 * four item categories. 打开市场面板 resets the mode and category. 初始化市场面板 then switches the toggles on,
 * and 更新商品面板 rebuilds every row from a prefab. The toggle handlers 购售开关 and 商品类型开关 copy toggle
 * state into 购买状态 and 显示商品分类, and every rebuild reads only those two fields. Buy and sell button
 * closures change 黄金 and the lists on the 玩家 singleton directly, and they remove only their own
 * row. 刷新商品 replaces the shown category's market stock with ten new items, advances age and
 * rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
public class 市场面板 : MonoBehaviour
{
    /// <summary>
    /// Only 购买.isOn is read to choose the mode. When it is off, the panel lists the player's bags
    /// for selling.
    /// </summary>
    [SerializeField] private Toggle 购买;
    [SerializeField] private Toggle 出售;
    /// <summary>
    /// Category toggles. 商品类型开关 checks them in this order, and the first one found on decides
    /// 显示商品分类.
    /// </summary>
    [SerializeField] private Toggle 武器;
    [SerializeField] private Toggle 消耗品;
    [SerializeField] private Toggle 材料;
    [SerializeField] private Toggle 功法;
    /// <summary>
    /// Hidden every time the market is opened.
    /// </summary>
    [SerializeField] private GameObject 交易面板;
    /// <summary>
    /// Gold label. It is rewritten inside each buy and sell closure so it matches 黄金 without a full
    /// rebuild.
    /// </summary>
    [SerializeField] private Text 剩余黄金;
    /// <summary>
    /// Parent of the generated rows. 清空市场商品 empties it before every rebuild and refresh.
    /// </summary>
    [SerializeField] private Transform 市场商品容器;
    /// <summary>
    /// Row prefab whose child layout the code relies on. Child 0 is a clickable frame holding the
    /// glow at child 0 and the icon at child 1. Child 1 is the name and price Text. Child 2 is the
    /// action Button, and its child 0 holds the button label.
    /// </summary>
    [SerializeField] private GameObject 市场商品;
    /// <summary>
    /// Shown only in buy mode, because refreshing replaces market stock and has no effect on the
    /// bags.
    /// </summary>
    [SerializeField] private GameObject 刷新按钮面板;
    [SerializeField] private Sprite[] 底图;
    [SerializeField] private Sprite[] 发光;
    [SerializeField] private Sprite[] 图标;
    /// <summary>
    /// True when listing market stock to buy; false when listing the player's bags to sell.
    /// </summary>
    private bool 购买状态;
    /// <summary>
    /// 0 weapons, 1 consumables, 2 materials, 3 功法. A value of 4 means none of the four category
    /// toggles is on. Neither switch has a case for 4, so such a rebuild leaves the panel empty.
    /// </summary>
    private int 显示商品分类;
    public void 打开市场面板()
    {
        // Set directly so the first rebuild shows weapons in buy mode, matching the toggles that
        // 初始化市场面板 turns on.
        购买状态 = true;
        显示商品分类 = 0;
        交易面板.SetActive(false);
        gameObject.SetActive(true);
        剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
        初始化市场面板();
    }
    private void 初始化市场面板()
    {
        购买.isOn = true;
        武器.isOn = true;
        // Tied to the buy toggle, so opening in buy mode also shows the refresh controls.
        刷新按钮面板.SetActive(购买.isOn);
        更新商品面板();
    }
    private void 清空市场商品()
    {
        // Unity defers Destroy until the end of the frame, so childCount and the GetChild indices
        // stay stable while this loop runs.
        int num = 市场商品容器.childCount;
        for (int i = 0; i < num; i++)
        {
            Destroy(市场商品容器.GetChild(i).gameObject);
        }
    }


    //商品交易类型开关
    public void 购售开关()
    {
        // The sell toggle is never read here. Turning 购买 off is what selects sell mode.
        if (购买.isOn)
        {
            购买状态 = true;
        }
        else
        {
            购买状态 = false;
        }
        // Shows refresh controls in buy mode and hides them in sell mode, then rebuilds the list
        // for the new mode.
        刷新按钮面板.SetActive(购买.isOn);
        更新商品面板();
    }

    public void 商品类型开关()
    {
        // Checked in a fixed order, so if several toggles were on, the earliest one would win.
        if (武器.isOn)
        {
            显示商品分类 = 0;
        }
        else if (消耗品.isOn)
        {
            显示商品分类 = 1;
        }
        else if (材料.isOn)
        {
            显示商品分类 = 2;
        }
        else if (功法.isOn)
        {
            显示商品分类 = 3;
        }
        else
        {
            // Reached when no category toggle is on. 更新商品面板 then only clears the rows.
            显示商品分类 = 4;
        }

        更新商品面板();
    }
    //刷新市场面板
    public void 更新商品面板()
    {
        // Old rows are cleared first so repeated toggling never stacks duplicate rows.
        清空市场商品();
        switch (显示商品分类)
        {
            case 0:
                // Buy mode: one row per market weapon, priced at its full 价值.
                if (购买状态)
                {
                    // The count is read once. Items bought later leave the list through closures,
                    // long after this loop has finished.
                    int num = 单例模式<玩家>.单例.市场武器列表.Count;
                    for (int i = 0; i < num; i++)
                    {
                        // Declared inside the loop, so each closure below captures its own item
                        // rather than whichever item the loop ended on.
                        武器 武器 = 单例模式<玩家>.单例.市场武器列表[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底图
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 武器.底图), typeof(Sprite)) as Sprite);
                        // Clicking the frame opens the detail view for this item.
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(武器);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(武器.发光);
                        // The glow sprite is loaded even when the glow object is hidden.
                        // Resources.Load returns null for a missing path, which leaves the Image
                        // without a sprite.
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 武器.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 武器.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 武器.名称, 武器.价值);
                        //购买按钮               
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // A purchase needs gold at least equal to the price. For example, 50
                            // gold buys a 50-value item and leaves 0.
                            if (单例模式<玩家>.单例.黄金 >= 武器.价值)
                            {
                                单例模式<玩家>.单例.黄金 -= 武器.价值;
                                剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                                // The same weapon object moves from the market list into the bag.
                                单例模式<玩家>.单例.武器背包.Add(武器);
                                单例模式<玩家>.单例.市场武器列表.Remove(武器);
                                // Only this row is destroyed. The panel is not rebuilt, so the
                                // remaining rows and their closures stay as they are.
                                Destroy(商品);
                                单例模式<数据>.单例.首页脚本.提示(string.Format("消耗{0}黄金,获得{1}", 武器.价值, 武器.名称));
                                // Keeps the home page's gold display in step with the market label
                                // updated above.
                                单例模式<数据>.单例.游戏首页脚本.更新黄金();
                            }
                            else
                            {
                                单例模式<数据>.单例.首页脚本.提示("钱不够");
                            }
                        });
                    }
                }
                else
                {
                    // Sell mode: one row per weapon in the bag. The button label is changed to 出售.
                    int num = 单例模式<玩家>.单例.武器背包.Count;
                    for (int i = 0; i < num; i++)
                    {
                        武器 武器 = 单例模式<玩家>.单例.武器背包[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底图
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 武器.底图), typeof(Sprite)) as Sprite);
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(武器);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(武器.发光);
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 武器.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 武器.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 武器.名称, Mathf.FloorToInt(武器.价值 * 0.2f));
                        //出售按钮
                        商品.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "出售";
                        // The sell price is the floor of 20% of 价值. For example, 价值 37 gives 7.4
                        // and pays 7, while 价值 4 pays 0. Selling has no gold check.
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // Uses the same formula as the row label, so the shown price and the
                            // paid price agree.
                            单例模式<玩家>.单例.黄金 += Mathf.FloorToInt(武器.价值 * 0.2f);
                            剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                            // Removes this exact object from the bag.
                            单例模式<玩家>.单例.武器背包.Remove(武器);
                            单例模式<数据>.单例.首页脚本.提示(string.Format("出售{0},获得{1}黄金", 武器.名称, Mathf.FloorToInt(武器.价值 * 0.2f)));
                            Destroy(商品);
                            单例模式<数据>.单例.游戏首页脚本.更新黄金();
                        });
                    }
                }
                break;
            case 1:
                if (购买状态)
                {
                    // Buy mode for consumables, following the same flow as weapons apart from how
                    // the item enters the bag.
                    int num = 单例模式<玩家>.单例.市场消耗品列表.Count;
                    for (int i = 0; i < num; i++)
                    {
                        消耗品 消耗品 = 单例模式<玩家>.单例.市场消耗品列表[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底色
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 消耗品.底图), typeof(Sprite)) as Sprite);
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(消耗品);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(消耗品.发光);
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 消耗品.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 消耗品.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 消耗品.名称, 消耗品.价值);
                        //购买按钮               
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            if (单例模式<玩家>.单例.黄金 >= 消耗品.价值)
                            {
                                单例模式<玩家>.单例.黄金 -= 消耗品.价值;
                                剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                                // Enters the bag through 消耗品入包 with a count of 1, instead of
                                // adding the object directly as weapons and 功法 do.
                                单例模式<玩家>.单例.消耗品入包(消耗品, 1);
                                // Only the bought entry leaves the market list. The other rows
                                // stay on screen.
                                单例模式<玩家>.单例.市场消耗品列表.Remove(消耗品);
                                Destroy(商品);
                                单例模式<数据>.单例.首页脚本.提示(string.Format("消耗{0}黄金,获得{1}", 消耗品.价值, 消耗品.名称));
                                单例模式<数据>.单例.游戏首页脚本.更新黄金();
                            }
                            else
                            {
                                单例模式<数据>.单例.首页脚本.提示("钱不够");
                            }
                        });
                    }
                }
                else
                {
                    // Sell mode for consumables: each row stands for a whole bag entry, and its
                    // price includes the entry's 数量.
                    int num = 单例模式<玩家>.单例.消耗品背包.Count;
                    for (int i = 0; i < num; i++)
                    {
                        消耗品 消耗品 = 单例模式<玩家>.单例.消耗品背包[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底色
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 消耗品.底图), typeof(Sprite)) as Sprite);
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(消耗品);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(消耗品.发光);
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 消耗品.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 消耗品.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 消耗品.名称, Mathf.FloorToInt((消耗品.价值 * 0.2f) * 消耗品.数量));
                        //出售按钮
                        商品.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "出售";
                        // Sells the whole stack in one click, paying floor(价值 × 0.2 × 数量). For
                        // example, 价值 12 and 数量 4 give 9.6, paying 9. The floor is taken after
                        // multiplying by 数量, so this pays 9 where four single sales would give 2
                        // each.
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<玩家>.单例.黄金 += Mathf.FloorToInt((消耗品.价值 * 0.2f) * 消耗品.数量);
                            剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                            // Removes the entire entry, not one unit.
                            单例模式<玩家>.单例.消耗品背包.Remove(消耗品);
                            单例模式<数据>.单例.首页脚本.提示(string.Format("出售{0},获得{1}黄金", 消耗品.名称, Mathf.FloorToInt((消耗品.价值 * 0.2f) * 消耗品.数量)));
                            Destroy(商品);
                            单例模式<数据>.单例.游戏首页脚本.更新黄金();
                        });
                    }

                }
                break;
            case 2:
                if (购买状态)
                {
                    // Buy mode for materials. Like consumables, one unit enters the bag, here
                    // through 材料入包.
                    int num = 单例模式<玩家>.单例.市场材料列表.Count;
                    for (int i = 0; i < num; i++)
                    {
                        材料 材料 = 单例模式<玩家>.单例.市场材料列表[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底色
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 材料.底图), typeof(Sprite)) as Sprite);
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(材料);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(材料.发光);
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 材料.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 材料.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 材料.名称, 材料.价值);
                        //购买按钮               
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            if (单例模式<玩家>.单例.黄金 >= 材料.价值)
                            {
                                单例模式<玩家>.单例.黄金 -= 材料.价值;
                                剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                                // Adds one unit by count rather than adding the market object
                                // itself.
                                单例模式<玩家>.单例.材料入包(材料, 1);
                                单例模式<玩家>.单例.市场材料列表.Remove(材料);
                                Destroy(商品);
                                单例模式<数据>.单例.首页脚本.提示(string.Format("消耗{0}黄金,获得{1}", 材料.价值, 材料.名称));
                                单例模式<数据>.单例.游戏首页脚本.更新黄金();
                            }
                            else
                            {
                                单例模式<数据>.单例.首页脚本.提示("钱不够");
                            }
                        });
                    }
                }
                else
                {
                    // Sell mode for materials, priced per stack with 数量 just like consumables.
                    int num = 单例模式<玩家>.单例.材料背包.Count;
                    for (int i = 0; i < num; i++)
                    {
                        材料 材料 = 单例模式<玩家>.单例.材料背包[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底色
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 材料.底图), typeof(Sprite)) as Sprite);
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(材料);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(材料.发光);
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 材料.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 材料.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 材料.名称, Mathf.FloorToInt((材料.价值 * 0.2f) * 材料.数量));
                        //出售按钮
                        商品.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "出售";
                        // Pays floor(价值 × 0.2 × 数量) and removes the whole entry. For example, 价值 8
                        // and 数量 3 give 4.8, paying 4.
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<玩家>.单例.黄金 += Mathf.FloorToInt((材料.价值 * 0.2f) * 材料.数量);
                            剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                            单例模式<玩家>.单例.材料背包.Remove(材料);
                            单例模式<数据>.单例.首页脚本.提示(string.Format("出售{0},获得{1}黄金", 材料.名称, Mathf.FloorToInt((材料.价值 * 0.2f) * 材料.数量)));
                            Destroy(商品);
                            单例模式<数据>.单例.游戏首页脚本.更新黄金();
                        });
                    }
                }
                break;
            case 3:
                if (购买状态)
                {
                    // Buy mode for 功法. The object itself moves into 功法背包, as with weapons.
                    int num = 单例模式<玩家>.单例.市场功法列表.Count;
                    for (int i = 0; i < num; i++)
                    {
                        功法 功法 = 单例模式<玩家>.单例.市场功法列表[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底色
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 功法.底图), typeof(Sprite)) as Sprite);
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(功法);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(功法.发光);
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 功法.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 功法.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 功法.名称, 功法.价值);
                        //购买按钮               
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            if (单例模式<玩家>.单例.黄金 >= 功法.价值)
                            {
                                单例模式<玩家>.单例.黄金 -= 功法.价值;
                                剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                                单例模式<玩家>.单例.功法背包.Add(功法);
                                单例模式<玩家>.单例.市场功法列表.Remove(功法);
                                Destroy(商品);
                                单例模式<数据>.单例.首页脚本.提示(string.Format("消耗{0}黄金,获得{1}", 功法.价值, 功法.名称));
                                单例模式<数据>.单例.游戏首页脚本.更新黄金();
                            }
                            else
                            {
                                单例模式<数据>.单例.首页脚本.提示("钱不够");
                            }
                        });
                    }
                }
                else
                {
                    // Sell mode for 功法, priced per item without a count, as with weapons.
                    int num = 单例模式<玩家>.单例.功法背包.Count;
                    for (int i = 0; i < num; i++)
                    {
                        功法 功法 = 单例模式<玩家>.单例.功法背包[i];
                        GameObject 商品 = UnityEngine.Object.Instantiate(市场商品, 市场商品容器);
                        //底色
                        商品.transform.GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 功法.底图), typeof(Sprite)) as Sprite);
                        商品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(功法);
                        });
                        //发光
                        商品.transform.GetChild(0).GetChild(0).gameObject.SetActive(功法.发光);
                        商品.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 功法.发光图), typeof(Sprite)) as Sprite);
                        ///图标
                        商品.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = (Resources.Load(string.Format("素材/物品/{0}", 功法.图标), typeof(Sprite)) as Sprite);
                        //价格文本 
                        商品.transform.GetChild(1).GetComponent<Text>().text = string.Format("{0}\n售价：{1}黄金", 功法.名称, Mathf.FloorToInt(功法.价值 * 0.2f));
                        //出售按钮
                        商品.transform.GetChild(2).GetChild(0).GetComponent<Text>().text = "出售";
                        商品.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(() =>
                        {
                            // Same single-item formula as weapons. For example, 价值 25 gives 5.
                            单例模式<玩家>.单例.黄金 += Mathf.FloorToInt(功法.价值 * 0.2f);
                            剩余黄金.text = string.Format("剩余黄金：{0}", 单例模式<玩家>.单例.黄金);
                            单例模式<玩家>.单例.功法背包.Remove(功法);
                            单例模式<数据>.单例.首页脚本.提示(string.Format("出售{0},获得{1}黄金", 功法.名称, Mathf.FloorToInt(功法.价值 * 0.2f)));
                            Destroy(商品);
                            单例模式<数据>.单例.游戏首页脚本.更新黄金();
                        });
                    }
                }
                break;

        }
    }

    // 刷新市场
    public void 刷新商品()
    {
        // Read once, so every item generated in this refresh uses the same map.
        int 玩家位置 = 单例模式<玩家>.单例.所在地图;
        清空市场商品();
        // Only the shown category's market list is replaced, and the other categories keep their
        // stock. With category 4, no list changes.
        switch (显示商品分类)
        {
            case 0:
                单例模式<玩家>.单例.市场武器列表.Clear();
                // Exactly ten new items replace the old list, including any items left unbought.
                for (int i = 0; i < 10; i++)
                {
                    单例模式<玩家>.单例.市场武器列表.Add(单例模式<数据>.单例.游戏首页脚本.根据地图生成武器(玩家位置));
                }
                break;
            case 1:
                单例模式<玩家>.单例.市场消耗品列表.Clear();
                for (int i = 0; i < 10; i++)
                {
                    单例模式<玩家>.单例.市场消耗品列表.Add(单例模式<数据>.单例.游戏首页脚本.根据地图生成消耗品(玩家位置));
                }
                break;
            case 2:
                单例模式<玩家>.单例.市场材料列表.Clear();
                for (int i = 0; i < 10; i++)
                {
                    单例模式<玩家>.单例.市场材料列表.Add(单例模式<数据>.单例.游戏首页脚本.根据地图生成材料(玩家位置));
                }
                break;
            case 3:
                单例模式<玩家>.单例.市场功法列表.Clear();
                for (int i = 0; i < 10; i++)
                {
                    单例模式<玩家>.单例.市场功法列表.Add(单例模式<数据>.单例.游戏首页脚本.根据地图生成功法(玩家位置));
                }
                break;
        }

        // Runs on every refresh, including one with category 4, and calls 年龄增长 with 1 before the
        // rows are rebuilt.
        单例模式<数据>.单例.游戏首页脚本.年龄增长(1);
        // The rebuild reads the freshly filled list for the current category and mode.
        更新商品面板();
    }
}
