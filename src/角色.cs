/*
 * Models one combatant: the player's starting character when built with 100, or otherwise an enemy
 * rolled from the current map and a card colour. Raw stats live in the underscore fields, and the
 * public properties apply talent bonuses, the weapon's damage bonus and caps when read, so callers
 * see derived values. Enemy creation first picks beast, divine beast or cultivator from per-colour
 * odds. It then parses "min,max" ranges from a table indexed by 玩家.单例.所在地图, colour and field, and
 * finally scales stats and hands out 功法 or 武器 according to the kind. Realm names come from lookup
 * arrays on 数据.单例.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class 角色 
{
    public string 角色类型;//玩家页面类型
    public int 角色类型2;//生成时的类型
    public string 名称;

    private long _血量;
    private long _血量上限;
    private long _灵力;
    private long _灵力上限;
    private long _战力;
    private long _速度;
    /// <summary>
    /// Lifespan and age are both counted in months: 寿元耗尽 compares them directly, and the string
    /// properties split them into years and months.
    /// </summary>
    public long _寿命;
    public long _年龄;
    public int 大境界;
    public int 小境界;

    //扩展属性
    public List<int> 天赋 = new List<int> { };

    public 武器 武器;
    public 功法 功法;
    public 消耗品 灵石;
    public long 奖励;

    /// <summary>
    /// Example: _年龄 181 gives 181 / 12 = 15 years and 181 % 12 = 1 month, shown as 15岁1个月.
    /// </summary>
    public string 年龄 { get { return string.Format("{0}岁{1}个月", Mathf.FloorToInt(_年龄 / 12), _年龄 % 12); } }
    public string 寿命 { get { return string.Format("{0}岁{1}个月", Mathf.FloorToInt(_寿命 / 12), _寿命 % 12); } }
    public long 血量
    {
        get
        {
            // Current HP never reads above the stored base cap _血量上限; this check uses the field,
            // not the talent-adjusted 血量上限 property.
            if (_血量 > _血量上限)
            {
                return _血量上限;
            }
            return _血量;
        }
        set { _血量 = value; }
    }
    public long 血量上限
    {
        get
        {
            // Talent ids 9, 31, 46 and 50 add -30%, +30%, +50% and +50% to the cap, and each
            // counts once however often it appears in 天赋. Example: base 100 with talents 31 and 46
            // gives 0.8, so 100 + 80 = 180; talent 9 alone gives 100 - 30 = 70.
            float 天赋加成 = 0;
            int[] 天赋数组 = new int[] { 9, 31, 46, 50 };
            float[] 加成数组 = new float[] { -0.3f, 0.3f, 0.5f, 0.5f };

            for (int i = 0; i < 4; i++)
            {
                if (天赋.Contains(天赋数组[i]))
                {
                    天赋加成 += 加成数组[i];
                }
            }

            return _血量上限 + (int)Mathf.Round((_血量上限 * 天赋加成));
        }
        set { _血量上限 = value; }
    }
    
    public long 灵力
    {
        get { return _灵力; }
        set { _灵力 = value; }
    }
    public long 灵力上限
    {
        get { return _灵力上限; }
        set { _灵力上限 = value; }
    }
    public long 战力
    {
        get
        {
            // An equipped weapon adds its 伤害加成 on every read; the stored _战力 never includes it.
            if (武器 != null)
            {
                return _战力 + 武器.伤害加成;
            }
            else
            {
                return _战力;
            }
        }
        set { _战力 = value; }
    }
    public long 速度
    {
        get { return _速度; }
        set { _速度 = value; }
    }



    public string 大境界名称 { get => 数据.单例.大境界名称数组[大境界]; }
    public string 小境界名称
    {
        get
        {
            // 大境界 0–1 take names from 小境界名称数组1, 2–8 from 小境界名称数组2 and 9–16 from 小境界名称数组3; anything
            // higher has no minor-realm name. 小境界 must be a valid index into the chosen array.
            if (大境界 > 1 && 大境界 <= 8)
            {
                return 数据.单例.小境界名称数组2[小境界];
            }
            else if (大境界 <= 1)
            {
                return 数据.单例.小境界名称数组1[小境界];
            }
            else if (大境界 <= 16)
            {
                return 数据.单例.小境界名称数组3[小境界];
            }
            else
            {
                return "";
            }
        }
    }

    /// <summary>
    /// Indexed by 角色类型2, the kind returned by 生成角色类型.
    /// </summary>
    private string[] 敌人类型名称 = new string[] { "野兽", "神兽", "修仙者" };
    /// <summary>
    /// Rows are card colours (the constructor's 类型 0–2) and columns the chances of 野兽, 神兽 and 修仙者;
    /// each row sums to 1.
    /// </summary>
    private float[,] 卡片颜色_敌人类型几率 = new float[3, 3] {
        { 0.9f,0f,0.1f },
        { 0.85f, 0.05f, 0.1f },
        { 0.7f, 0.2f, 0.1f },
    };


    /// <summary>
    /// Indexed [map 0–8, card colour 0–2, field]. As the constructor reads them, the fields are: 0
    /// HP range, 1 战力 range, 2 灵力 range, 3 速度 range, 4 功法 quality,type, 5 武器 quality,type, 6 reward
    /// range, and 7 大境界 as a single number. Ranges are "min,max" strings that are parsed on every
    /// use.
    /// </summary>
    private string[,,] 地图_卡片颜色_类型 = new string[,,]
    {
        {
            { "5,25","1,3","0,0","1,10","2,0","2,0","10,40","0"},
            { "30,80","3,8","0,0","11,30","3,0","3,0","50,200","1"},
            { "100,800","10,80","1,8","31,60","1,1","1,1","300,1200","2"}
        },
        {
            { "100,800","10,80","1,8","31,60","1,1","1,1","50,200","2"},
            { "400,1600","40,160","4,16","61,101","1,1","2,1","250,1000","3"},
            { "1000,8000","100,800","10,80","101,151","2,1","3,1","1500,6000","4"}
        },
        {
            { "1000,8000","100,800","10,80","101,151","2,1","3,1","250,1000","4"},
            { "4000,16000","400,1600","40,160","151,211","2,1","1,2","1250,5000","5"},
            { "10000,80000","1000,8000","100,800","211,301","3,1","2,2","7500,30000","6"}
        },
        {
            { "10000,80000","1000,8000","100,800","211,301","3,1","1,2","1250,5000","6"},
            { "40000,160000","4000,16000","400,1600","301,451","3,1","2,2","6250,25000","7"},
            { "100000,800000","10000,80000","1000,8000","451,601","4,1","3,2","30000,150000","8"},
        },
        {
            { "100000,800000","10000,80000","1000,8000","451,601","4,1","3,2","6250,25000","8"},
            { "400000,1600000","40000,160000","4000,16000","601,1001","1,2","1,3","30000,150000","9"},
            { "1000000,8000000","100000,800000","10000,80000","1001,1501","2,2","2,3","150000,750000","10"},
        },
        {
            { "1000000,8000000","100000,800000","10000,80000","601,1001","1,2","1,3","30000,150000","9"},
            { "4000000,16000000","400000,1600000","40000,160000","1001,1501","2,2","2,3","150000,750000","10"},
            { "10000000,80000000","1000000,8000000","100000,800000","1501,2501","3,2","3,3","750000,3000000","11"},
        },
        {
            { "10000000,80000000","1000000,8000000","100000,800000","1001,1501","2,2","2,3","150000,750000","10"},
            { "40000000,160000000","4000000,16000000","400000,1600000","1501,2501","3,2","3,3","750000,3000000","11"},
            { "100000000,800000000","10000000,80000000","1000000,8000001","2501,4001","4,2","4,3","3000000,15000000","12"},
        },
        {
            { "100000000,800000000","10000000,80000000","1000000,8000000","4001,5001","0,3","0,4","750000,3000000","13"},
            { "400000000,1600000000","40000000,160000000","4000000,16000000","5001,7001","1,3","1,4","3000000,15000000","14"},
            { "1000000000,8000000000","100000000,800000000","10000000,80000000","7001,10001","2,3","2,4","15000000,75000000","15"}
        },
        {
            { "1000000000,8000000000","100000000,800000000","10000000,80000000","7001,10001","2,3","2,4","3000000,15000000","15"},
            { "4000000000,16000000000","400000000,160000000","40000000,160000000","10000,20000","3,3","3,4","15000000,75000000","16"},
            { "10000000000,80000000000","1000000000,8000000000","100000000,800000000","20000,100000","4,3","4,4","75000000,300000000","17"},
        }
    };

    /// <summary>
    /// 类型 100 builds the player; any other value is used directly as the card-colour index, so it
    /// must be 0–2, and 玩家.单例 must already exist with 所在地图 in 0–8.
    /// </summary>
    public 角色(int 类型)
    {
        if (类型 == 100)
        {
            角色类型 = "玩家";

            //蛋类信息
            名称 = Random.Range(30, 101).ToString() + "娃";
            // The int overload of Random.Range excludes its upper bound, giving HP 30–100, 战力
            // 3–10, 速度 10–20 and a lifespan of 360–1212 months; the player starts at 181 months.
            _血量上限 = Random.Range(30, 101);
            _血量 = _血量上限;
            _灵力 = 0;
            _灵力上限 = 0;
            _战力 = Random.Range(3, 11);
            _速度 = Random.Range(10, 21);
            _寿命 = Random.Range(360, 1213);
            _年龄 = 181;
            大境界 = 0;
            小境界 = 0;
            武器 = null;
            功法 = null;
            灵石 = null;
        }
        else
        {
            Debug.Log(玩家.单例.所在地图);
            Debug.Log(类型);

            Debug.Log(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 0]);

            // The kind is rolled before any stat, so that the branch below can scale by it.
            角色类型2 = 生成角色类型(类型);
            角色类型 = 敌人类型名称[角色类型2];
            名称 = 角色类型;




            // The long bounds convert implicitly to float, so the float overload of Random.Range
            // is used and the result is truncated back to long.
            _血量上限 = (long)Random.Range(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 0].Split(',')[0]), long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 0].Split(',')[1]));
            _血量 = _血量上限;

            _灵力 = (long)Random.Range(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 2].Split(',')[0]), long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 2].Split(',')[1]));
            _灵力上限 = 0;
            _战力 = (long)Random.Range(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 1].Split(',')[0]), long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 1].Split(',')[1]));
            _速度 = (long)Random.Range(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 3].Split(',')[0]), long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 3].Split(',')[1]));
            _寿命 = Random.Range(360, 10000);
            _年龄 = 181;
            // The realm is fixed by the table, and 小境界 always starts at 0.
            大境界 = int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 7]);
            小境界 = 0;

            灵石 = null;

            奖励 = (long)Random.Range(long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 6].Split(',')[0]), long.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 6].Split(',')[1]));

            // Beasts (kind 0) get 2–4 times their HP and carry neither technique nor weapon.
            if (角色类型2 == 0)
            {
                _血量上限 = _血量上限 * Random.Range(2, 5);
                _血量 = _血量上限;
                武器 = null;
                功法 = null;
            }
            else if (角色类型2 == 1)
            {
                // Divine beasts multiply HP by 4–10 and 灵力, 战力 and 速度 by 2–4 each, triple the reward,
                // and always carry a 功法 built from field 4.
                _血量上限 = _血量上限 * Random.Range(4, 11);
                _血量 = _血量上限;
                _灵力上限 = _灵力 * Random.Range(2, 5);
                _灵力 = _灵力上限;
                _战力 = _战力 * Random.Range(2, 5);
                _速度 = _速度 * Random.Range(2, 5);
                奖励 = 奖励 * 3;

                武器 = null;

                功法 = new 功法(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[1]));
            }
            else
            {
                // Cultivators carry a weapon when the 0–99 roll is at most 30 (31 chances in 100),
                // and they always carry a 功法; fields 5 and 4 give quality first, then type.
                武器 = Random.Range(0, 100) <= 30 ? new 武器(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 5].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 5].Split(',')[1])) : null;
                功法 = new 功法(int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[0]), int.Parse(地图_卡片颜色_类型[玩家.单例.所在地图, 类型, 4].Split(',')[1]));
            }
        }

    }


    /// <summary>
    /// 生成一个角色类型
    /// </summary>
    /// <param name="类型"></param>
    /// <returns></returns>
    private int 生成角色类型(int 类型)
    {
        // Walks the cumulative odds of the colour's row. Example: colour 1 with random 0.87 passes
        // 0.85 but not 0.90, so kind 1 (神兽) is returned.
        float random = Random.Range(0f, 1f);
        float sum = 0;

        for (int i = 0; i < 3; i++)
        {
            sum += 卡片颜色_敌人类型几率[类型, i];

            if (random <= sum)
            {
                return i;
            }
        }
        // Reached only if rounding leaves random above the final sum, in which case it falls back
        // to beast.
        return 0;
    }




    public bool 寿元耗尽()
    {
        // Both values are in months; reaching exactly the lifespan does not yet count as
        // exhausted.
        return _年龄 > _寿命;
    }

}
