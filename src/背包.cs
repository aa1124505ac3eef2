/*
 * Builds the bag panel: three equipment slots and a grid of owned items for one of four
 * categories, all read from the 玩家 singleton. On Start it registers itself in the 数据 singleton.
 * 打开背包 shows the panel, resets the category to 0 and rebuilds both areas, while 商品类型开关 reads the
 * category from the toggles and rebuilds only the grid. Each rebuild destroys the container's
 * children and then instantiates fresh prefabs, whose buttons open 物品详情脚本 with mode 2 for equipped
 * items and mode 1 for bag items.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class 背包 : MonoBehaviour
{
    [SerializeField]
    private Transform 背包_装备栏_容器;
    [SerializeField]
    private Transform 背包_物品栏_容器;
    /// <summary>
    /// Indexes 0 to 3 are read and written below, so this array needs at least four toggles.
    /// </summary>
    [SerializeField]
    private Toggle[] 背包_分类_数组;
    [SerializeField]
    private GameObject 装备栏_预制体;
    [SerializeField]
    private GameObject 物品栏_预制体;


    /// <summary>
    /// Category 0 shows 武器背包, 1 消耗品背包, 2 材料背包 and 3 功法背包; any other value falls to the default
    /// branch.
    /// </summary>
    int 当前显示背包物品类型;

    // Start is called before the first frame update
    void Start()
    {
        // Until this object's Start has run, the 数据 singleton holds no reference to this panel.
        单例模式<数据>.单例.背包脚本 = this;
    }

    public void 商品类型开关()
    {
        // If several toggles are on, the highest index wins because later matches overwrite
        // earlier ones; if none is on, the previous category is kept.
        for (int i = 0; i < 4; i++)
        {
            if (背包_分类_数组[i].isOn)
            {
                当前显示背包物品类型 = i;

            }
        }
        初始化物品栏();
    }


    public void 打开背包()
    {
        gameObject.SetActive(true);
        背包_分类_数组[0].isOn = true;
        // The category is assigned directly rather than read back from the toggle, so the grid
        // rebuilt below always shows index 0.
        当前显示背包物品类型 = 0;
        初始化装备栏();
        初始化物品栏();
    }


    public void 初始化装备栏()
    {
        int 数量 = 背包_装备栏_容器.childCount;
        for (int i = 0; i < 数量; i++)
        {
            // Destroy is deferred to the end of the frame, so childCount and GetChild(i) stay
            // valid through this loop, and the new slots are appended after the doomed ones.
            Destroy(背包_装备栏_容器.GetChild(i).gameObject);
        }
        更新装备栏();
    }

    void 更新装备栏()
    {
        // Slots are created in the order 0, 1, 2, so a slot's position in the container matches
        // its index. The empty name is the label kept when a slot is empty.
        创建装备(0, "");
        创建装备(1, "");
        创建装备(2, "");
    }


    void 创建装备(int 格子, string 装备名称)
    {
        string text = 装备名称;
        // This grey frame is used only for empty slots, but it is loaded on every call.
        Sprite sprite = Resources.Load("素材/物品/道具框灰色", typeof(Sprite)) as Sprite;

        GameObject 装备格子 = Instantiate(装备栏_预制体, 背包_装备栏_容器);

        switch (格子)
        {
            case 0:
                if (单例模式<玩家>.单例.玩家角色.武器 != null)
                {
                    text = 单例模式<玩家>.单例.玩家角色.武器.名称;
                    物品图标状态(装备格子, 单例模式<玩家>.单例.玩家角色.武器.底图,
                        单例模式<玩家>.单例.玩家角色.武器.发光图,
                        单例模式<玩家>.单例.玩家角色.武器.图标,
                        单例模式<玩家>.单例.玩家角色.武器.发光);

                    // The delegate reads 武器 from the singleton at click time, not at build time,
                    // so it shows whatever is equipped when the button is pressed.
                    装备格子.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                    {
                        单例模式<数据>.单例.物品详情脚本.显示物品详情(单例模式<玩家>.单例.玩家角色.武器, 2);
                    });
                }
                else
                {
                    装备格子.transform.GetChild(0).GetComponent<Image>().sprite = sprite;
                    装备格子.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    装备格子.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                }
                break;
            case 1:
                if (单例模式<玩家>.单例.玩家角色.功法 != null)
                {
                    text = 单例模式<玩家>.单例.玩家角色.功法.名称;
                    物品图标状态(装备格子, 单例模式<玩家>.单例.玩家角色.功法.底图,
                        单例模式<玩家>.单例.玩家角色.功法.发光图,
                        单例模式<玩家>.单例.玩家角色.功法.图标,
                        单例模式<玩家>.单例.玩家角色.功法.发光);
                    装备格子.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                    {
                        单例模式<数据>.单例.物品详情脚本.显示物品详情(单例模式<玩家>.单例.玩家角色.功法, 2);
                    });
                }
                else
                {
                    装备格子.transform.GetChild(0).GetComponent<Image>().sprite = sprite;
                    装备格子.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    装备格子.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                }

                break;
            case 2:
                if (单例模式<玩家>.单例.玩家角色.灵石 != null)
                {
                    text = 单例模式<玩家>.单例.玩家角色.灵石.名称;
                    // Only the 灵石 slot uses child 2, a filled Image. Unity clamps fillAmount to
                    // 0..1, so a value of 0.25 fills a quarter of it.
                    装备格子.transform.GetChild(2).gameObject.SetActive(true);
                    装备格子.transform.GetChild(2).GetComponent<Image>().fillAmount = 单例模式<玩家>.单例.玩家角色.灵石.持续时间小数;
                    物品图标状态(装备格子, 单例模式<玩家>.单例.玩家角色.灵石.底图,
                        单例模式<玩家>.单例.玩家角色.灵石.发光图,
                        单例模式<玩家>.单例.玩家角色.灵石.图标,
                        单例模式<玩家>.单例.玩家角色.灵石.发光);
                    装备格子.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                    {
                        单例模式<数据>.单例.物品详情脚本.显示物品详情(单例模式<玩家>.单例.玩家角色.灵石, 2);
                    });
                }
                else
                {
                    装备格子.transform.GetChild(0).GetComponent<Image>().sprite = sprite;
                    装备格子.transform.GetChild(0).GetChild(0).gameObject.SetActive(false);
                    装备格子.transform.GetChild(0).GetChild(1).gameObject.SetActive(false);
                }
                break;
        }
        // The label is child 1 and is set after the switch; an empty slot keeps the empty name
        // that was passed in.
        装备格子.transform.GetChild(1).GetComponent<Text>().text = text;

    }

    public void 初始化物品栏()
    {
        int 数量 = 背包_物品栏_容器.childCount;
        for (int i = 0; i < 数量; i++)
        {
            Destroy(背包_物品栏_容器.GetChild(i).gameObject);
        }
        更新物品栏();
    }

    void 更新物品栏()
    {
        switch (当前显示背包物品类型)
        {
            case 0:
                // This sorts the player's own list in place by descending 价值, since y is compared
                // to x. For example, values 5, 20, 10 become 20, 10, 5, and the bag keeps that
                // order afterwards.
                单例模式<玩家>.单例.武器背包.Sort((武器 x, 武器 y) => y.价值.CompareTo(x.价值));
                int 武器数量 = 单例模式<玩家>.单例.武器背包.Count;

                for (int i = 0; i < 武器数量; i++)
                {
                    // g is declared inside the loop, so each button's delegate captures its own
                    // item rather than the last one.
                    武器 g = 单例模式<玩家>.单例.武器背包[i];
                    GameObject 武器物品 = Instantiate(物品栏_预制体, 背包_物品栏_容器);
                    物品图标状态(武器物品, g.底图, g.发光图, g.图标, g.发光);
                    武器物品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                    {
                        单例模式<数据>.单例.物品详情脚本.显示物品详情(g, 1);
                    });
                }
                break;
            case 1:
                单例模式<玩家>.单例.消耗品背包.Sort((消耗品 x, 消耗品 y) => y.价值.CompareTo(x.价值));
                int 消耗品数量 = 单例模式<玩家>.单例.消耗品背包.Count;
                for (int i = 0; i < 消耗品数量; i++)
                {
                    消耗品 g = 单例模式<玩家>.单例.消耗品背包[i];

                    // Entries whose 数量 is 0 or less stay in the list but get no cell.
                    if (g.数量 > 0)
                    {
                        GameObject 消耗品物品 = Instantiate(物品栏_预制体, 背包_物品栏_容器);
                        物品图标状态(消耗品物品, g.底图, g.发光图, g.图标, g.发光);
                        // Stackable categories show the count text in child 0/2; weapon and 功法
                        // cells leave it as the prefab has it.
                        消耗品物品.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                        消耗品物品.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = g.数量.ToString();
                        消耗品物品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(g, 1);
                        });
                    }
                }
                break;
            case 2:
                单例模式<玩家>.单例.材料背包.Sort((材料 x, 材料 y) => y.价值.CompareTo(x.价值));
                int 材料数量 = 单例模式<玩家>.单例.材料背包.Count;
                for (int i = 0; i < 材料数量; i++)
                {
                    材料 g = 单例模式<玩家>.单例.材料背包[i];
                    if (g.数量 > 0)
                    {
                        GameObject 材料物品 = Instantiate(物品栏_预制体, 背包_物品栏_容器);
                        物品图标状态(材料物品, g.底图, g.发光图, g.图标, g.发光);
                        材料物品.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                        材料物品.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = g.数量.ToString();
                        材料物品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                        {
                            单例模式<数据>.单例.物品详情脚本.显示物品详情(g, 1);
                        });
                    }
                }
                break;
            case 3:
                //功法处理
                单例模式<玩家>.单例.功法背包.Sort((功法 x, 功法 y) => y.价值.CompareTo(x.价值));
                int 功法数量 = 单例模式<玩家>.单例.功法背包.Count;
                for (int i = 0; i < 功法数量; i++)
                {
                    功法 g = 单例模式<玩家>.单例.功法背包[i];
                    GameObject 功法物品 = Instantiate(物品栏_预制体, 背包_物品栏_容器);
                    物品图标状态(功法物品, g.底图, g.发光图, g.图标, g.发光);
                    功法物品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                    {
                        单例模式<数据>.单例.物品详情脚本.显示物品详情(g, 1);
                    });
                }
                break;
            // This branch shows weapons without sorting. The shown code only assigns categories 0
            // to 3, so it is reached only through some other value.
            default:
                //武器处理
                int 数量 = 单例模式<玩家>.单例.武器背包.Count;
                for (int i = 0; i < 数量; i++)
                {
                    武器 g = 单例模式<玩家>.单例.武器背包[i];
                    GameObject 物品 = Instantiate(物品栏_预制体, 背包_物品栏_容器);
                    物品图标状态(物品, g.底图, g.发光图, g.图标, g.发光);
                    物品.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(delegate
                    {
                        单例模式<数据>.单例.物品详情脚本.显示物品详情(g, 1);
                    });
                }
                break;
        }

    }

    /// <summary>
    /// Fills one cell from sprite names under Resources 素材/物品/. Child 0 gets the frame, its child 0
    /// gets the glow, shown only when 发光 is true, and its child 1 gets the icon. A name with no
    /// matching asset yields a null sprite.
    /// </summary>
    void 物品图标状态(GameObject g, string 底图, string 发光图, string 图标, bool 发光)
    {
        g.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 底图, typeof(Sprite)) as Sprite;
        //图标发光
        g.transform.GetChild(0).GetChild(0).gameObject.SetActive(发光);
        g.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 发光图, typeof(Sprite)) as Sprite;
        g.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 图标, typeof(Sprite)) as Sprite;

    }

}
