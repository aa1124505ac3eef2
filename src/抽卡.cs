/// <summary>
/// Tracks a player's draw counters and builds probabilities and reward ranges for seven tiers from
/// the XML rows of the player's current map. The constructor only sets counters, and 初始化抽卡概率 needs
/// 数据 and 玩家 to hold the map data before it builds the arrays.
/// </summary>
[System.Serializable]
public class 抽卡
{
    public bool 可抽卡;
    public int 抽卡次数;
    public int 没出紫色以上次数;
    public bool 必出紫色;
    public int[] 各色卡出现次数;
    public float[] 抽卡概率;
    public int[] 奖励最小值;
    public int[] 奖励最大值;
    public 抽卡()
    {
        可抽卡 = true;
        抽卡次数 = 0;
        没出紫色以上次数 = 0;
        必出紫色 = false;
        各色卡出现次数 = new int[7];
    }
    public void 初始化抽卡概率()
    {
        抽卡概率 = new float[7];
        奖励最小值 = new int[7];
        奖励最大值 = new int[7];
        float 剩余概率 = 1;
        for (int i = 0; i < 7; i++)
        {
            // The tier's first attribute is split on '-'; its two halves become the minimum and
            // maximum reward.
            奖励最小值[i] = int.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].Attributes[0].Value.Split('-')[0]);
            奖励最大值[i] = int.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].Attributes[0].Value.Split('-')[1]);
            // The last tier takes whatever probability the first six leave. For example, if the
            // first six tiers are each 0.1, normal mode leaves 0.4 for the last tier, while
            // adventure mode doubles tiers 0, 1, 4 and 5 and leaves 0.0.
            if (i == 6)
            {
                抽卡概率[i] = 剩余概率;
            }
            else
            {
                if (玩家.单例.冒险模式)
                {
                    if (i == 0 || i == 1 || i == 4 || i == 5)
                    {
                        抽卡概率[i] = float.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].InnerText) * 2;
                        剩余概率 -= 抽卡概率[i];
                    }
                    else
                    {
                        抽卡概率[i] = float.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].InnerText);
                        剩余概率 -= 抽卡概率[i];
                    }
                }
                else
                {
                    抽卡概率[i] = float.Parse(数据.单例.抽卡概率列表[玩家.单例.所在地图].ChildNodes[i].InnerText);
                    剩余概率 -= 抽卡概率[i];
                }
            }
        }
    }
}
