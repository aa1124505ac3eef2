/*
 * Global player singleton that stores cultivation, character, draw and breakthrough state,
 * location, difficulty, gold, bags and market stock. 初始化玩家属性 resets the player for a new game, and
 * 读档 takes over the fields of a temporary save. The two 入包 methods merge items into bags. The bags
 * must exist, created by one of those two methods, before anything is added.
 */
using System.Collections.Generic;

[System.Serializable]
public class 玩家 : 单例模式<玩家>
{
    public long 当前修为;
    public long 每天增加修为;
    public 角色 玩家角色;
    public 抽卡 玩家抽卡;
    public 突破 突破相关;
    public int 所在地图;
    public bool 冒险模式;
    public string 所在地图名称
    {
        get
        {
            // Throws if 所在地图 falls outside the nine map names.
            return 数据.单例.地图名称[所在地图];
        }
    }
    public long 经验;
    public long 经验上限;
    public int 难度;
    public float[] 敌人类型概率;
    public string 难度名称
    {
        get
        {
            // 难度 values 0, 1 and 2 map to these three labels; any other value throws.
            string[] t = { "简单", "普通", "困难" };
            return t[难度];
        }
    }
    public long 黄金;
    public List<武器> 武器背包;
    public List<消耗品> 消耗品背包;
    public List<材料> 材料背包;
    public List<功法> 功法背包;
    public List<武器> 市场武器列表;
    public List<消耗品> 市场消耗品列表;
    public List<材料> 市场材料列表;
    public List<功法> 市场功法列表;
    public bool[] 卡池;
    public double 评分
    {
        get
        {
            // Difficulty 1 scores highest at 1.0, difficulty 0 scores 0.2, and any other value
            // scores 0.3.
            if (难度 == 0)
            {
                return 0.2;
            }
            else
            {
                if (难度 == 1)
                {
                    return 1.0;
                }
                else
                {
                    return 0.3;
                }
            }
        }
    }
    public void 初始化玩家属性()
    {
        所在地图 = 0;
        经验 = 0;
        // Market lists, 难度 and the character are left untouched here; callers set them separately.
        经验上限 = 0;
        当前修为 = 0;
        每天增加修为 = 0;
        冒险模式 = false;
        黄金 = 0;
        武器背包 = new List<武器>();
        消耗品背包 = new List<消耗品>();
        材料背包 = new List<材料>();
        功法背包 = new List<功法>();
        卡池 = new bool[10];
        for (int i = 0; i < 10; i++)
        {
            卡池[i] = true;
        }
    }
    public void 读档(临时存档 w)
    {
        当前修为 = w.当前修为;
        每天增加修为 = w.每天增加修为;
        玩家角色 = w.玩家角色;
        玩家抽卡 = w.玩家抽卡;
        突破相关 = w.突破相关;
        所在地图 = w.所在地图;
        冒险模式 = w.冒险模式;
        经验 = w.经验;
        经验上限 = w.经验上限;
        难度 = w.难度;
        敌人类型概率 = w.敌人类型概率;
        黄金 = w.黄金;
        // The bag and market lists are shared with w rather than copied, so changes on either side
        // show up in both.
        武器背包 = w.武器背包;
        消耗品背包 = w.消耗品背包;
        材料背包 = w.材料背包;
        功法背包 = w.功法背包;
        市场武器列表 = w.市场武器列表;
        市场消耗品列表 = w.市场消耗品列表;
        市场材料列表 = w.市场材料列表;
        市场功法列表 = w.市场功法列表;
        卡池 = w.卡池;
    }
    public void 材料入包(材料 c, int v = 1)
    {
        bool 包里已有 = false;
        int 长度 = 材料背包.Count;
        // Each stack whose kind, quality and type all match grows by v. If none matches, c itself
        // is stored with its count set to v.
        for (int i = 0; i < 长度; i++)
        {
            if (材料背包[i].材料种类 == c.材料种类 && 材料背包[i].品质 == c.品质 && 材料背包[i].类型 == c.类型)
            {
                材料背包[i].数量 += v;
                包里已有 = true;
            }
        }
        if (!包里已有)
        {
            c.数量 = v;
            材料背包.Add(c);
        }
    }
    public void 消耗品入包(消耗品 c, int v = 1)
    {
        // Items of kind 1 never stack: each is added as its own entry, and v is ignored.
        if (c.种类 == 1)
        {
            消耗品背包.Add(c);
        }
        else
        {
            // Every other kind merges the same way as 材料入包, matching on kind, quality and type.
            bool 包里已有 = false;
            int 长度 = 消耗品背包.Count;
            for (int i = 0; i < 长度; i++)
            {
                if (消耗品背包[i].种类 == c.种类 && 消耗品背包[i].品质 == c.品质 && 消耗品背包[i].类型 == c.类型)
                {
                    消耗品背包[i].数量 += v;
                    包里已有 = true;
                }
            }
            if (!包里已有)
            {
                c.数量 = v;
                消耗品背包.Add(c);
            }
        }
    }
}
