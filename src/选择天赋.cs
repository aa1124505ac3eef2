/*
 * Drives the new-character talent screen. It rolls a tier and a stat bonus for each of nine
 * buttons, lets the player toggle up to four, applies or reverts each bonus on the player
 * singleton, and redraws stat text and bars. 初始化天赋页面 caches the nine buttons and must run before
 * 刷新天赋, which also rebuilds the player. 确定名称 sets the name, and 开始游戏 hides the panel, updates the
 * home scene and saves. 重置天赋池 and 选择一个天赋 form a separate path that sorts talent numbers into seven
 * color pools and draws from a weighted tier.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 选择天赋 : MonoBehaviour
{
    [SerializeField] private 游戏首页 游戏首页脚本;

    [SerializeField] private Text 名称;
    [SerializeField] private Text 战力;
    [SerializeField] private Text 速度;

    [SerializeField] private Text 血量;
    [SerializeField] private Text 蓝量;
    [SerializeField] private Text 寿命;
    [SerializeField] private Slider 血条;
    [SerializeField] private Slider 蓝条;

    /// <summary>
    /// Filled from 天赋容器's first nine children by 初始化天赋页面; 刷新天赋 reads it, so it must be filled
    /// first.
    /// </summary>
    private Transform[] 九大天赋 = new Transform[9];
    [SerializeField] private Transform 天赋容器;
    [SerializeField] private InputField 玩家输入名称;

    /// <summary>
    /// Weights per tier out of 100, summing to 100. For example, a roll of 20 passes the cumulative
    /// 2 and 17 and lands in tier 2 at cumulative 52.
    /// </summary>
    private int[] 随机天赋概率 = new int[7] { 2, 15, 35, 25, 15, 6, 2 };
    /// <summary>
    /// Weights in the same form that skip the three lowest tiers; they also sum to 100.
    /// </summary>
    private int[] 广告随机天赋 = new int[7] { 0, 0, 0, 15, 35, 40, 10 };
    /// <summary>
    /// Talent-number pools by color tier, filled by 重置天赋池 and emptied one pick at a time by 选择一个天赋.
    /// </summary>
    private List<int> 黑 = new List<int>();
    private List<int> 灰 = new List<int>();
    private List<int> 白 = new List<int>();
    private List<int> 绿 = new List<int>();
    private List<int> 紫 = new List<int>();
    private List<int> 金 = new List<int>();
    private List<int> 红 = new List<int>();
    private Color c;
    /// <summary>
    /// Count of buttons currently selected; 刷新天赋 resets it to 0.
    /// </summary>
    private int 天赋数量;

    void Start()
    {
        // Registers itself so 长按天赋 can call 刷新属性 through 数据.
        数据.单例.选择天赋脚本 = this;
    }
    public void 初始化天赋页面()
    {
        gameObject.SetActive(true);
        for (int i = 0; i < 9; i++)
        {
            九大天赋[i] = 天赋容器.GetChild(i);
        }
        刷新天赋(0);
    }
    public void 刷新属性()
    {
        角色 角色 = 玩家.单例.玩家角色;
        名称.text = string.Format("姓名：{0}", 角色.名称);
        战力.text = string.Format("战斗力：{0}", 角色.战力);
        速度.text = string.Format("速度：{0}", 角色.速度);
        // Current health is set back to its cap on every refresh, so the health bar always shows
        // full.
        角色.血量 = 角色.血量上限;
        血量.text = string.Format("{0}/{1}", 角色.血量, 角色.血量上限);
        血条.minValue = 0;
        血条.maxValue = 角色.血量上限;
        血条.value = 角色.血量;
        蓝量.text = string.Format("{0}/{1}", 角色.灵力, 角色.灵力上限);
        蓝条.minValue = 0;
        蓝条.maxValue = 角色.灵力上限;
        蓝条.value = 角色.灵力;
        寿命.text = string.Format("寿命：{0}/{1}", 角色.年龄, 角色.寿命);
    }
    public void 确定名称()
    {
        // An empty name keeps the dialog open and shows a prompt instead.
        if (玩家输入名称.text != "")
        {
            玩家.单例.玩家角色.名称 = 玩家输入名称.text;
            刷新属性();
            // The naming dialog is the object three parents above the input field.
            玩家输入名称.transform.parent.parent.parent.gameObject.SetActive(false);
        }
        else
        {
            数据.单例.首页脚本.提示("请输入您的名称");
        }
    }
    public void 刷新天赋(int 类型)
    {
        // 品质底色 and 促进数值 are indexed by tier, and 促进属性 by the rolled attribute 0 to 5.
        string[] 品质底色 = new string[] { "#414141", "#a4a4a4", "#a0ff7b", "#6fcaff", "#ff7ff5", "#edf669", "#ff4d20" };
        string[] 促进属性 = new string[] { "血量上限", "灵力上限", "黄金", "速度", "战斗力", "寿命" };
        string[] 促进数值 = new string[] { "1,3", "3,5", "5,8", "7,12", "11,15", "13,17", "15,20" };
        // Each reroll discards earlier picks, because the player and character are rebuilt before
        // the nine new rolls.
        玩家.单例.初始化玩家属性();
        玩家.单例.玩家角色 = new 角色(100);
        天赋数量 = 0;
        刷新属性();
        for (int i = 0; i < 9; i++)
        {
            // Copied into a local so each click handler captures its own button index rather than
            // the loop variable.
            int 下标 = i;
            int 数量 = 0;
            int 随机数 = UnityEngine.Random.Range(0, 100);
            Transform 天赋 = 九大天赋[下标];
            for (int j = 0; j < 7; j++)
            {
                数量 += 随机天赋概率[j];
                if (随机数 < 数量)
                {
                    int 随机属性 = UnityEngine.Random.Range(0, 6);
                    // Integer Random.Range excludes its upper bound, so the top tier's "15,20"
                    // yields 15 to 19.
                    int 随机数值 = UnityEngine.Random.Range(int.Parse(促进数值[j].Split(',')[0]), int.Parse(促进数值[j].Split(',')[1]));
                    ColorUtility.TryParseHtmlString(品质底色[j], out c);
                    天赋.localScale = new Vector2(1, 1);
                    天赋.GetComponent<Image>().color = c;
                    天赋.GetChild(0).GetComponent<Text>().text = string.Format("<color='#000000'>{0}+{1}</color>", 促进属性[随机属性], 随机数值);
                    // Clears the handler from the previous roll so that one click never applies
                    // two bonuses.
                    天赋.GetComponent<Button>().onClick.RemoveAllListeners();
                    天赋.GetComponent<Button>().onClick.AddListener(() =>
                    {
                        // A scale of 1.2 serves as the selected flag; deselecting subtracts
                        // exactly the bonus that selecting added.
                        if (九大天赋[下标].localScale.x == 1.2f)
                        {
                            九大天赋[下标].localScale = new Vector2(1, 1);
                            天赋数量--;
                            switch (随机属性)
                            {
                                case 0:
                                    玩家.单例.玩家角色.血量上限 -= 随机数值;
                                    玩家.单例.玩家角色.血量 -= 随机数值;
                                    break;
                                case 1:
                                    玩家.单例.玩家角色.灵力上限 -= 随机数值;
                                    玩家.单例.玩家角色.灵力 -= 随机数值;
                                    break;
                                case 2:
                                    玩家.单例.黄金 -= 随机数值;
                                    break;
                                case 3:
                                    玩家.单例.玩家角色.速度 -= 随机数值;
                                    break;
                                case 4:
                                    玩家.单例.玩家角色.战力 -= 随机数值;
                                    break;
                                case 5:
                                    // Lifespan moves by twelve times the rolled value; for
                                    // example, a roll of 5 changes _寿命 by 60.
                                    玩家.单例.玩家角色._寿命 -= 随机数值 * 12;
                                    break;
                            }
                            刷新属性();
                        }
                        else
                        {
                            // A pick is accepted while 0 to 3 are selected, so at most four
                            // bonuses can stack.
                            if (天赋数量 <= 3)
                            {
                                九大天赋[下标].localScale = new Vector2(1.2f, 1.2f);
                                天赋数量++;
                                switch (随机属性)
                                {
                                    case 0:
                                        玩家.单例.玩家角色.血量上限 += 随机数值;
                                        玩家.单例.玩家角色.血量 += 随机数值;
                                        break;
                                    case 1:
                                        玩家.单例.玩家角色.灵力上限 += 随机数值;
                                        玩家.单例.玩家角色.灵力 += 随机数值;
                                        break;
                                    case 2:
                                        玩家.单例.黄金 += 随机数值;
                                        break;
                                    case 3:
                                        玩家.单例.玩家角色.速度 += 随机数值;
                                        break;
                                    case 4:
                                        玩家.单例.玩家角色.战力 += 随机数值;
                                        break;
                                    case 5:
                                        玩家.单例.玩家角色._寿命 += 随机数值 * 12;
                                        break;
                                }
                                刷新属性();
                            }
                            else
                            {
                                数据.单例.首页脚本.提示("可选天赋已满");
                            }
                        }
                    });
                    // Stops at the first tier whose cumulative weight exceeds the roll.
                    break;
                }
            }
        }
    }

    private void 重置天赋池()
    {
        黑.Clear();
        灰.Clear();
        白.Clear();
        绿.Clear();
        紫.Clear();
        金.Clear();
        红.Clear();
        // Walks dictionary keys 0 through 57 and routes each talent into a pool by its number.
        for (int i = 0; i < 58; i++)
        {
            编号入天赋池(数据.单例.天赋词典[i].编号);
        }
    }
    private void 编号入天赋池(int 编号)
    {
        // Number bands from highest down: 49 and up go to red, 39 to 48 gold, 31 to 38 purple, 24
        // to 30 green, 17 to 23 white, 8 to 16 grey, and anything below 8 black.
        if (编号 >= 49)
        {
            红.Add(编号);
            return;
        }
        if (编号 >= 39)
        {
            金.Add(编号);
            return;
        }
        if (编号 >= 31)
        {
            紫.Add(编号);
            return;
        }
        if (编号 >= 24)
        {
            绿.Add(编号);
            return;
        }
        if (编号 >= 17)
        {
            白.Add(编号);
            return;
        }
        if (编号 >= 8)
        {
            灰.Add(编号);
            return;
        }
        黑.Add(编号);
    }
    private int 选择一个天赋(int[] 概率)
    {
        int sum = 0;
        int N = 概率.Length;
        // Uses the same cumulative walk as 刷新天赋, with the weights passed in, such as 随机天赋概率 or
        // 广告随机天赋.
        int rand = UnityEngine.Random.Range(0, 100);
        int 结果 = 0;
        List<int> pool = new List<int>();
        for (int i = 0; i < N; i++)
        {
            sum += 概率[i];
            if (rand < sum)
            {
                if (i == 0)
                {
                    pool = 黑;
                }
                if (i == 1)
                {
                    pool = 灰;
                }
                if (i == 2)
                {
                    pool = 白;
                }
                if (i == 3)
                {
                    pool = 绿;
                }
                if (i == 4)
                {
                    pool = 紫;
                }
                if (i == 5)
                {
                    pool = 金;
                }
                if (i == 6)
                {
                    pool = 红;
                }
                int index = UnityEngine.Random.Range(0, pool.Count);
                结果 = pool[index];
                // The drawn number leaves its pool, so later draws cannot repeat it until 重置天赋池
                // runs again.
                pool.Remove(结果);
                break;
            }
        }
        // Returns 0 only when no cumulative sum exceeds the roll, which cannot happen if the
        // weights total 100.
        return 结果;
    }
    public void 开始游戏()
    {
        gameObject.SetActive(false);
        游戏首页脚本.更新游戏首页场景();
        // Saves under the slot name stored in the PlayerPrefs key "存档".
        存档类.存档(PlayerPrefs.GetString("存档"));
    }
}
