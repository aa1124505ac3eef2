/*
 * Runs one draw card: a click starts the flip animation, and its animation events pick a weighted
 * card type, update the shared pity counter and show the card face. After the flip, types 0–2 go
 * to a battle and types 3–6 go to a random reward. Draw permission sits on the 玩家抽卡 singleton and
 * is shared with the rest button, so no other card passes the click check until the flip ends. The
 * reset animation events turn the card back to type 7 and enable clicking again.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 卡片 : MonoBehaviour
{
    public int 卡片类型;
    public Sprite 卡片素材;
    /// <summary>
    /// Effect sprite names indexed by card type 0–6. The empty entries at 2 and 6 are never loaded,
    /// because those types hide the effect.
    /// </summary>
    private string[] 特效图 = {"黑色光效","灰色卡牌光效","","紫色卡牌光效2","金色光效","红色光效大",""};
    public Sprite 卡片素材2;
    /// <summary>
    /// A local guard on top of the global 可抽卡 flag. It is cleared on click and set again only by
    /// 回到初始状态 or 重置卡牌结束, so a flipped card ignores further clicks.
    /// </summary>
    private bool 可点击;
    public void 点击卡片()
    {
        if (单例模式<玩家>.单例.玩家抽卡.可抽卡 && 可点击)
        {
            单例模式<数据>.单例.游戏首页脚本.休息按钮可点击 = false;
            单例模式<玩家>.单例.玩家抽卡.可抽卡 = false;
            GetComponent<Animator>().Play("卡牌翻转");
            可点击 = false;
        }
    }
    /// <summary>
    /// 动画事件
    /// </summary>
    public void 确定卡牌颜色()
    {
        // Pity rule: after 10 draws in a row outside types 3–5, the flag is set and the next draw
        // is forced to type 3. Type 3 then resets the counter to 0.
        if (单例模式<玩家>.单例.玩家抽卡.必出紫色)
        {
            卡片类型 = 3;
            单例模式<玩家>.单例.玩家抽卡.必出紫色 = false;
        }
        else
        {
            抽卡();
        }
        卡片素材 = Resources.Load(string.Format("素材/{0}", 卡片类型), typeof(Sprite)) as Sprite;
        单例模式<玩家>.单例.玩家抽卡.抽卡次数 += 1;
        if (卡片类型 < 3 || 卡片类型 > 5)
        {
            单例模式<玩家>.单例.玩家抽卡.没出紫色以上次数 += 1;
            if(单例模式<玩家>.单例.玩家抽卡.没出紫色以上次数 >= 10)
            {
                单例模式<玩家>.单例.玩家抽卡.必出紫色 = true;
            }
        }
        else
        {
            单例模式<玩家>.单例.玩家抽卡.没出紫色以上次数 = 0;
        }
        transform.Find("卡片内容").GetComponent<Image>().sprite = 卡片素材;
        if(卡片类型 == 2 || 卡片类型 == 6)
        {
            transform.Find("卡片效果").gameObject.SetActive(false);
        }
        else
        {
            卡片素材2 = Resources.Load(string.Format("素材/卡牌效果/{0}",特效图[卡片类型]), typeof(Sprite)) as Sprite;
            transform.Find("卡片效果").gameObject.SetActive(true);
            transform.Find("卡片效果").GetComponent<Image>().sprite = 卡片素材2;
            transform.Find("卡片效果").GetComponent<Image>().SetNativeSize();
            transform.Find("卡片效果").GetComponent<卡牌特效>().开始特效(卡片类型);          
        }
        // Every flip ages the player by one, whatever type came up.
        单例模式<数据>.单例.游戏首页脚本.年龄增长(1);
    }
    private void 抽卡()
    {
        // Cumulative pick over 抽卡概率[0..6]. With weights 0.3, 0.3, … and random 0.45, the sum goes
        // to 0.3 and then 0.6, so type 1 is chosen.
        float random = UnityEngine.Random.Range(0f, 1f);
        float sum = 0f;
        for (int i = 0; i < 7; i++)
        {
            sum += 单例模式<玩家>.单例.玩家抽卡.抽卡概率[i];
            if (random <= sum)
            {
                卡片类型= i;
                return;
            }
        }
    }
    /// <summary>
    /// 动画事件
    /// </summary>
    public void 卡牌翻转结束()
    {
        单例模式<玩家>.单例.玩家抽卡.可抽卡 = true;
        单例模式<数据>.单例.游戏首页脚本.休息按钮可点击 = true;
        if (卡片类型 <= 2)
        {
            遇到敌人(卡片类型);
        }
        else
        {
            获得奖励(卡片类型);
        }
    }
    private void 获得奖励(int 卡片类型)
    {
        // The int overload of Random.Range excludes the max, so 奖励类型 is 0–3: 0 is gold, 1 is 修为,
        // and 2 and 3 are materials whose 材料种类 equals 奖励类型 − 2.
        int 奖励类型 = UnityEngine.Random.Range(0, 4);
        long 奖励数值 = UnityEngine.Random.Range(单例模式<玩家>.单例.玩家抽卡.奖励最小值[卡片类型], 单例模式<玩家>.单例.玩家抽卡.奖励最大值[卡片类型]);
        if(奖励类型 == 0)//获得黄金
        {
            单例模式<玩家>.单例.黄金 += 奖励数值;
            单例模式<数据>.单例.游戏首页脚本.更新黄金();
            单例模式<数据>.单例.首页脚本.提示(string.Format("获得黄金：{0}", 奖励数值));
        }
        else if(奖励类型 == 1)//获得修为
        {
            单例模式<玩家>.单例.当前修为 += 奖励数值;
            单例模式<数据>.单例.游戏首页脚本.更新玩家修为();
            单例模式<数据>.单例.首页脚本.提示(string.Format("获得修为：{0}", 奖励数值));
        }
        else //获得材料
        {
            List<材料> 可获得的材料 = 生成临时奖励(奖励类型);
            // Greedy split by descending 价值. A value of 250 against materials worth 100 and 30
            // gives 2×100, leaving 50, then 1×30, leaving 20 unused.
            可获得的材料.Sort((x, y) => y.价值.CompareTo(x.价值));
            if (可获得的材料.Count > 0)
            {
                int 可获得材料数量 = 可获得的材料.Count;
                int 实际获得材料数量 = 0;
                for (int j = 0; j < 可获得材料数量; j++)
                {
                    int x = Mathf.FloorToInt(奖励数值 / 可获得的材料[j].价值);
                    if (x > 0)
                    {
                        实际获得材料数量++;
                        单例模式<数据>.单例.首页脚本.提示(string.Format("获得{0}：{1}块", 可获得的材料[j].名称, x));
                        奖励数值 -= 可获得的材料[j].价值 * x;
                        单例模式<玩家>.单例.材料入包(可获得的材料[j], x);
                    }
                }
                if(实际获得材料数量 == 0)
                {
                    单例模式<数据>.单例.首页脚本.提示(string.Format("什么也没抽到！"));
                }
            }
            else
            {
                单例模式<数据>.单例.首页脚本.提示(string.Format("什么也没抽到！"));
            }
        }
        // Saves to the slot path that the save-slot menu stored in PlayerPrefs.
        存档类.存档(PlayerPrefs.GetString("存档"));
    }
    private List<材料> 生成临时奖励(int c)
    {
        List<材料> list = new List<材料>();
        int num = 单例模式<数据>.单例.材料列表.Count;
        // The highest material 等级 allowed for each card type; type 6 admits only level 0. The
        // table is indexed by the 卡片类型 field, not by c.
        int[] 阶层概率 = { 0, 0, 0, 1, 2, 3,0 };
        for (int i = 0; i < num; i++)
        {
            if (单例模式<数据>.单例.材料列表[i].材料种类 == c-2 && 单例模式<数据>.单例.材料列表[i].等级 <= 阶层概率[卡片类型])
            {
                list.Add(单例模式<数据>.单例.材料列表[i]);
            }
        }
        return list;
    }
    private void 遇到敌人(int 卡片类型)
    {
        int 敌人类型;
        switch (卡片类型)
        {
            case 1 : 敌人类型 = 1;break;
            case 0 : 敌人类型 = 2;break;
            default:敌人类型 = 0;break;
        }
        角色 敌人 = new 角色(敌人类型);
        单例模式<数据>.单例.战斗脚本.打开战斗场景(单例模式<玩家>.单例.玩家角色, 敌人);
    }
    public void 回到初始状态(bool b)
    {
        可点击 = true;
        gameObject.SetActive(b);
        if (b)
        {
            GetComponent<Animator>().Play("恢复默认状态");
        }
    }
    /// <summary>
    /// 动画事件
    /// </summary>
    public void 重置卡牌() {
        // 7 is outside the 0–6 range that 抽卡 produces. It loads 素材/7 into 卡片内容 and clears the
        // rotation that 卡牌特效 applied.
        卡片类型 = 7;
        卡片素材 = Resources.Load(string.Format("素材/{0}", 卡片类型), typeof(Sprite)) as Sprite;
        transform.Find("卡片内容").GetComponent<Image>().sprite = 卡片素材;
        transform.Find("卡片效果").rotation = Quaternion.Euler(0, 0,0);
        transform.Find("卡片效果").gameObject.SetActive(false);
    }

    /// <summary>
    /// 动画事件
    /// </summary>
    public void 重置卡牌结束() {
        可点击 = true;
    }
}
