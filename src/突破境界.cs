/*
 * Shows a panel that rolls a chance and applies the outcome to state held on 单例模式<玩家>.单例. 打开突破面
 * shows it, hides 突破结果面板, writes the chance text, rebuilds one slot per 消耗品背包 entry of 种类 1,
 * highest 价值 first, and sets 使用丹药按钮 from 选中丹药. 开始突破 compares a random number with 突破基本值 / 突破所需修为
 * and passes the outcome to 初始化突破结果面板. That method fills the result texts and, on success, adds
 * rolled rewards and advances 小境界 and 大境界. On both outcomes it subtracts 突破所需修为 from 当前修为.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class 突破境界 : MonoBehaviour
{
    [SerializeField]
    private Text 突破概率文本;

    [SerializeField]
    private Transform 丹药容器;
    [SerializeField]
    private Button 使用丹药按钮;
    [SerializeField]
    private GameObject 突破结果面板;
    [SerializeField]
    private GameObject[] 突破结果相关属性 = new GameObject[4];
    [SerializeField]
    private Text[] 突破结果相关文本 = new Text[7];

    private bool 选中丹药;
    private bool 突破结果;

    public void 打开突破面()
    {
        gameObject.SetActive(true);
        突破结果面板.SetActive(false);
        选中丹药 = false;
        更新概率();
        初始化背包丹药();
        更新使用丹药按钮();
    }

    private void 更新使用丹药按钮()
    {
        使用丹药按钮.interactable = 选中丹药;
    }

    public void 更新概率()
    {
        // The double cast keeps the division fractional, and "0%" scales by 100 and rounds, so
        // 30/120 gives "25%"; a 突破基本值 above 突破所需修为 shows over 100%.
        突破概率文本.text = string.Format("成功率：{0}\n突破值：{1}/{2}",
            ((double)单例模式<玩家>.单例.突破相关.突破基本值 / 单例模式<玩家>.单例.突破相关.突破所需修为).ToString("0%"),
            单例模式<玩家>.单例.突破相关.突破基本值, 单例模式<玩家>.单例.突破相关.突破所需修为);
    }

    //初始化背包丹药栏
    private void 初始化背包丹药()
    {
        // Destroy takes effect at the end of the frame, so the count read once and the ascending
        // GetChild indexes still reach every old slot.
        for (int i = 丹药容器.childCount, j = 0; j < i; j++)
        {
            Destroy(丹药容器.GetChild(j).gameObject);
        }
        List<消耗品> 丹药列表 = 临时丹药列表();
        for (int i = 丹药列表.Count, j = 0; j < i; j++)
        {
            // This gives a fresh copy per iteration, since the lambda below would otherwise
            // capture the shared loop variable j and read its final value.
            int 下标 = j;
            GameObject go = Instantiate(Resources.Load("预制体/背包_物品栏", typeof(GameObject)) as GameObject, 丹药容器);
            go.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 丹药列表[下标].底图, typeof(Sprite)) as Sprite;
            go.transform.GetChild(0).GetChild(0).gameObject.SetActive(丹药列表[下标].发光);
            go.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 丹药列表[下标].发光图, typeof(Sprite)) as Sprite;
            go.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + 丹药列表[下标].图标, typeof(Sprite)) as Sprite;
            go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() =>
            {
                单例模式<数据>.单例.物品详情脚本.显示物品详情(丹药列表[下标], this);
            });
        }
    }

    private List<消耗品> 临时丹药列表()
    {
        List<消耗品> 丹药列表 = new List<消耗品>();
        for (int i = 单例模式<玩家>.单例.消耗品背包.Count, j = 0; j < i; j++)
        {
            if (单例模式<玩家>.单例.消耗品背包[j].种类 == 1)
            {
                丹药列表.Add(单例模式<玩家>.单例.消耗品背包[j]);
            }
        }
        // Comparing y to x sorts by 价值 descending, so 5, 20, 10 becomes 20, 10, 5; equal values
        // keep no set order.
        丹药列表.Sort((消耗品 x, 消耗品 y)
           =>
        { return y.价值.CompareTo(x.价值); });
        return 丹药列表;
    }

    public void 使用丹药()
    {

    }

    public void 开始突破()
    {
        float 突破概率 = (float)单例模式<玩家>.单例.突破相关.突破基本值 / 单例模式<玩家>.单例.突破相关.突破所需修为;
        float random = UnityEngine.Random.Range(0f, 1f);
        // With <= and Unity's max-inclusive float range, a ratio of 1 or more always succeeds. A
        // ratio of 60/200 gives 0.3, so a roll of 0.25 succeeds and 0.31 fails.
        if (random <= 突破概率)
        {
            突破结果 = true;
        }
        else
        {
            突破结果 = false;
        }
        初始化突破结果面板(突破结果);
    }

    //初始化突破结果窗口
    private void 初始化突破结果面板(bool 突破结果)
    {
        突破结果面板.SetActive(true);

        // This is read before the success branch replaces 突破相关, so the deduction below uses the
        // requirement of this attempt.
        long 消耗修为 = 单例模式<玩家>.单例.突破相关.突破所需修为;
        for (int i = 0; i < 4; i++)
        {
            突破结果相关属性[i].SetActive(i < 3 ? 突破结果 : !突破结果);
        }
        if (突破结果)
        {
            // Int bounds exclude the upper one, while float bounds include it and the long cast
            // truncates, so 14.7 becomes 14.
            long 血量奖励 = (long)UnityEngine.Random.Range(单例模式<玩家>.单例.突破相关.血量奖励1, 单例模式<玩家>.单例.突破相关.血量奖励2);
            long 灵力奖励 = (long)UnityEngine.Random.Range(单例模式<玩家>.单例.突破相关.灵力奖励1, 单例模式<玩家>.单例.突破相关.灵力奖励2);
            long 攻击力奖励 = (long)UnityEngine.Random.Range(单例模式<玩家>.单例.突破相关.攻击力奖励1, 单例模式<玩家>.单例.突破相关.攻击力奖励2);
            long 速度奖励 = (long)UnityEngine.Random.Range(单例模式<玩家>.单例.突破相关.速度奖励1, 单例模式<玩家>.单例.突破相关.速度奖励2);
            long 寿命奖励 = (long)UnityEngine.Random.Range(单例模式<玩家>.单例.突破相关.寿命奖励1, 单例模式<玩家>.单例.突破相关.寿命奖励2);
            突破结果相关文本[0].text = "突破成功";
            突破结果相关文本[1].text = string.Format("血量上限+{0}", 血量奖励);
            突破结果相关文本[2].text = string.Format("灵力上限+{0}", 灵力奖励);
            突破结果相关文本[3].text = string.Format("战斗力+{0}", 攻击力奖励);
            突破结果相关文本[4].text = string.Format("速度+{0}", 速度奖励);
            突破结果相关文本[5].text = string.Format("寿命+{0}", 寿命奖励);

            单例模式<玩家>.单例.玩家角色.血量上限 += 血量奖励;
            单例模式<玩家>.单例.玩家角色.血量 += 血量奖励;
            单例模式<玩家>.单例.玩家角色.灵力上限 += 灵力奖励;
            单例模式<玩家>.单例.玩家角色.灵力 += 灵力奖励;
            单例模式<玩家>.单例.玩家角色.战力 += 攻击力奖励;
            单例模式<玩家>.单例.玩家角色.速度 += 速度奖励;
            // The text shows 寿命奖励, but _寿命 grows by twelve times it, so +3 adds 36.
            单例模式<玩家>.单例.玩家角色._寿命 += 寿命奖励 * 12;

            // For 大境界 2 to 8, 小境界 rolls over after 3; otherwise it rolls over after 9. So 大境界 4,
            // 小境界 3 becomes 5, 0, and 大境界 1, 小境界 9 becomes 2, 0.
            if (单例模式<玩家>.单例.玩家角色.大境界 > 1 && 单例模式<玩家>.单例.玩家角色.大境界 <= 8)
            {
                if (单例模式<玩家>.单例.玩家角色.小境界 == 3)
                {
                    单例模式<玩家>.单例.玩家角色.大境界 += 1;
                    单例模式<玩家>.单例.玩家角色.小境界 = 0;
                }
                else
                {
                    单例模式<玩家>.单例.玩家角色.小境界 += 1;
                }
            }
            else if (单例模式<玩家>.单例.玩家角色.小境界 == 9)
            {
                单例模式<玩家>.单例.玩家角色.大境界 += 1;
                单例模式<玩家>.单例.玩家角色.小境界 = 0;
            }
            else
            {
                单例模式<玩家>.单例.玩家角色.小境界 += 1;
            }
            // This runs after the step above so the lookup uses the new 大境界; a failure keeps the
            // old chance and requirement.
            单例模式<玩家>.单例.突破相关 = new 突破(单例模式<数据>.单例.突破相关列表[单例模式<玩家>.单例.玩家角色.大境界]);
        }
        else
        {
            突破结果相关文本[0].text = "突破失败";
            突破结果相关文本[6].text = string.Format("损失修为：{0}", 消耗修为);
        }
        单例模式<玩家>.单例.当前修为 -= 消耗修为;
        单例模式<数据>.单例.游戏首页脚本.更新游戏首页场景();
    }
}
