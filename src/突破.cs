/*
 * Holds the cultivation cost and stat-reward ranges of one breakthrough, read by position from the
 * attributes of an XML node. Attribute 0 is the required cultivation, 1 a base value, and 2–6 are
 * "min-max" pairs for HP, attack, spiritual power, speed and lifespan.
 */
using UnityEngine;
[System.Serializable]
public class 突破 
{
    public long 突破所需修为;
    public long 突破基本值;

    public long 血量奖励1;
    public long 血量奖励2;
    public long 攻击力奖励1;
    public long 攻击力奖励2;
    public long 灵力奖励1;
    public long 灵力奖励2;
    public long 速度奖励1;
    public long 速度奖励2;
    public long 寿命奖励1;
    public long 寿命奖励2;


    public 突破(System.Xml.XmlNode n)
    {
        // Every value is tripled when the player's current realm sits at a stage boundary: 小境界 3
        // for 大境界 2–8, or 小境界 9 for any other 大境界. The player character must therefore be set
        // before construction. Example: "10-20" at such a boundary gives 30 and 60.
        int 系数倍数 = 1;

        if (玩家.单例.玩家角色.大境界 > 1 && 玩家.单例.玩家角色.大境界 <= 8)
        {
            if (玩家.单例.玩家角色.小境界 == 3)
            {
                系数倍数 = 3;
            }
        }
        else if (玩家.单例.玩家角色.小境界 == 9)
        {
            系数倍数 = 3;
        }



        突破所需修为 = long.Parse(n.Attributes[0].Value) * 系数倍数;
        突破基本值 = long.Parse(n.Attributes[1].Value) * 系数倍数;
        血量奖励1 = long.Parse(n.Attributes[2].Value.Split('-')[0]) * 系数倍数;
        血量奖励2 = long.Parse(n.Attributes[2].Value.Split('-')[1]) * 系数倍数;
        攻击力奖励1 = long.Parse(n.Attributes[3].Value.Split('-')[0]) * 系数倍数;
        攻击力奖励2 = long.Parse(n.Attributes[3].Value.Split('-')[1]) * 系数倍数;
        灵力奖励1 = long.Parse(n.Attributes[4].Value.Split('-')[0]) * 系数倍数;
        灵力奖励2 = long.Parse(n.Attributes[4].Value.Split('-')[1]) * 系数倍数;
        速度奖励1 = long.Parse(n.Attributes[5].Value.Split('-')[0]) * 系数倍数;
        速度奖励2 = long.Parse(n.Attributes[5].Value.Split('-')[1]) * 系数倍数;
        寿命奖励1 = long.Parse(n.Attributes[6].Value.Split('-')[0]) * 系数倍数;
        寿命奖励2 = long.Parse(n.Attributes[6].Value.Split('-')[1]) * 系数倍数;
       
    }
}
