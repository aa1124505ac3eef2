/*
 * Models a martial technique whose stats are rolled from tables indexed [type 0–3, quality 0–4]
 * and which grows in layers. The constructor rolls attack, cost, the monthly breakthrough chance
 * and the per-layer growth percentages, and sets the layer cap. 突破 is then called repeatedly to
 * try to add a layer; each success scales attack and cost and re-rolls the growth values.
 */
using UnityEngine;

[System.Serializable]
public class 功法 
{
    public string 名称;
    public int 品质;//0残卷，1下品，2中品，3上品，4极品
    public int 类型;//0功法，1灵法，2仙法，3神法

    public int 攻击力;
    public int 消耗;
    public int 当前层数;
    public int 最高可修炼层数;
    public int 当前突破概率;
    public int 每月增长突破概率;
    public int 每层攻击增长;
    public int 每层消耗增长;
    public long 价值;

    /// <summary>
    /// 0-4
    /// </summary>
    public string 底图;
    public bool 发光;
    public string 发光图;
    public string 图标;//物品图标类型

    
    public string[] 品质名称 = new string[] { "残卷", "下品", "中品", "上品", "极品" };
    public string[] 类型名称 = new string[] { "功法", "灵法", "仙法", "神法" };

    private string[,] 攻击力相关 = new string[,]
    {
        { "2-11","5-21","10-41","20-81","40-161" },
        {"20-81","40-161","80-321","160-641","400-2001" },
        {"200-1001","500-2001","1000-4001","2000-80001","5000-20001" },
        {"2000-8001","5000-20001","20000-100001","100000-400001","500000-2000001" },

    };
    private string[,] 消耗相关 = new string[,]
    {
      { "1-4","2-11","5-21","10-41","20-81" },
      { "2-9","4-17","8-33","16-65", "50-201"},
      {"20-101","40-201","100-401" ,"200-201","500-2001"},
       {"200-201","500-2001","2000-10001","10000-40001","50000-200001" },
    };
    private int[,] 上限相关 = new int[,]
    {
        { 1,3,5,7,9},
        { 5,7,10,15,20},
        { 15,20,25,30,40},
        { 30,40,45,50,60},
    };
    private int[,] 价格相关 = new int[,]
    {
        { 100,300,1000,3000,10000},
        {1000,3000,10000,30000,100000 },
        { 10000,30000,100000,300000,1000000},
        { 100000,300000,1000000,3000000,10000000},
    };

    private string[,] 每月增长突破概率相关 = new string[,]
   {
        { "40-61","10-41","5-21","2-11","1-8"},
        { "5-16","2-11","1-8","1-6","1-5" },
        { "1-6","1-5","1-5","1-5","1-5" },
        { "1-5","1-5","1-5","1-5","1-5" },
   };
    private string[,] 攻击增长相关 = new string[,]
   {
        { "30-61","20-41","15-36","10-31","10-21"},
        {"20-41","10-31","10-21","10-21","10-21" },
        { "10-21","10-21","10-21","10-21","10-21"},
         {"10-21","10-21","10-21","10-21","10-21"},
   };
    private string[,] 消耗增长相关 = new string[,]
   {
        { "50-61","20-41","15-36","10-31","10-21"},
        { "20-41","10-31","10-21","10-21","10-21"},
        { "10-21","10-21","10-21","10-21","10-21"},
        { "10-21","10-21","10-21","10-21","10-21"},
   };

    public 功法() : this(0, 0)
    {
    }

    public 功法(int 功法品质,int 功法类型)
    {
        名称 = 品质名称[功法品质] + 类型名称[功法类型];
        品质 = 功法品质;
        类型 = 功法类型;
        // The int overload of Random.Range excludes its upper bound, so "2-11" yields 2–10.
        攻击力 = Random.Range(int.Parse(攻击力相关[功法类型, 功法品质].Split('-')[0]), int.Parse(攻击力相关[功法类型, 功法品质].Split('-')[1]));
        消耗 = Random.Range(int.Parse(消耗相关[功法类型, 功法品质].Split('-')[0]), int.Parse(消耗相关[功法类型, 功法品质].Split('-')[1]));
        当前层数 = 0;
        最高可修炼层数 = 上限相关[功法类型, 功法品质];
        当前突破概率 = 0;
        每月增长突破概率 = Random.Range(int.Parse(每月增长突破概率相关[功法类型, 功法品质].Split('-')[0]), int.Parse(每月增长突破概率相关[功法类型, 功法品质].Split('-')[1]));
        // The first breakthrough chance equals the rolled monthly growth.
        当前突破概率 = 每月增长突破概率;
        每层攻击增长 = Random.Range(int.Parse(攻击增长相关[功法类型, 功法品质].Split('-')[0]), int.Parse(攻击增长相关[功法类型, 功法品质].Split('-')[1]));
        每层消耗增长 = Random.Range(int.Parse(消耗增长相关[功法类型, 功法品质].Split('-')[0]), int.Parse(消耗增长相关[功法类型, 功法品质].Split('-')[1]));

        // Example: attack 5 on a type 0, quality 0 technique gives 5 × 100 = 500.
        价值 = (long)攻击力 * 价格相关[功法类型, 功法品质];

        底图 = 数据.单例.品质对应底图[功法品质];
        发光 = 功法类型 > 0;
        // The glow image is indexed by type directly, while 发光 is true only for types above 0.
        发光图 = 数据.单例.类型对应发光图[功法类型];
        图标 = "功法";
    }

    /// <summary>
    /// 功法突破
    /// </summary>
    public void 突破()
    {
        // 机率 is 0–99 and is tested against the chance built up month by month. Example: a chance
        // of 30 succeeds for 机率 0–30, which is 31 chances in 100.
        int 机率 = Random.Range(0, 100);

        if (机率 <= 当前突破概率 && 当前层数 < 最高可修炼层数)
        {
            数据.单例.首页脚本.提示("你的功法有所突破");//显示
            当前层数 += 1;//当前层数+1
            // Growth is a percentage truncated to int: attack 100 at 25 becomes 125, but attack 3
            // at 25 would add 0.75, which truncates to nothing.
            攻击力 += (int)(攻击力 * (每层攻击增长 / 100.0f));
            消耗 += (int)(消耗 * (每层消耗增长 / 100.0f));
            当前突破概率 = 0;
            // Each success re-rolls the growth rates for the next layer.
            每月增长突破概率 = Random.Range(int.Parse(每月增长突破概率相关[类型, 品质].Split('-')[0]), int.Parse(每月增长突破概率相关[类型, 品质].Split('-')[1]));
            每层攻击增长 = Random.Range(int.Parse(攻击增长相关[类型, 品质].Split('-')[0]), int.Parse(攻击增长相关[类型, 品质].Split('-')[1]));
            每层消耗增长 = Random.Range(int.Parse(消耗增长相关[类型, 品质].Split('-')[0]), int.Parse(消耗增长相关[类型, 品质].Split('-')[1]));
        }
        else if (Random.Range(1, 100) <= 1 && 当前层数 == 最高可修炼层数)
        {
            // Reached only when exactly at the cap: Random.Range(1, 100) gives 1–99, so there is 1
            // chance in 99 to go one layer past the cap. Once past it, neither branch can fire
            // again.
            数据.单例.首页脚本.提示("你的功法发奋图强,突破了原有功法上限");//显示
            当前层数 += 1;//当前层数+1
            攻击力 += (int)(攻击力 * (每层攻击增长 / 100.0f));
            消耗 += (int)(消耗 * (每层消耗增长 / 100.0f));
            当前突破概率 = 0;
        }
    }
}
