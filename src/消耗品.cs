/*
 * Builds a stackable consumable from kind t, quality p and type l. Spirit stones get a fixed
 * monthly cultivation gain, duration and price; pills roll a breakthrough value that also serves
 * as their price; talismans take a fixed attack and price. Stones and talismans use four qualities
 * and three types, pills five qualities and four types, and every table is indexed [type,
 * quality].
 */
using UnityEngine;
[System.Serializable]
public class 消耗品 
{
    public int 种类;//0灵石，1丹药，2符箓
    public string 名称;
    public int 品质;//0次品，1下品，2中品，3上品，4极品
    public int 类型;//0大补丸，1灵丹，2仙丹，3神丹
    public long 每月增加修为;
    public long 持续时间;

    public long 剩余持续时间;
    public long 攻击力;
    public long 突破值;
    public long 价值;

    public long 数量;

    /// <summary>
    /// 0-4
    /// </summary>
    public string 底图;
    public bool 发光;
    public string 发光图;
    public string 图标;//物品图标类型


    private string[] 丹药品质 = new string[] { "次品", "下品", "中品", "上品", "极品" };
    private string[] 丹药类型 = new string[] { "大补丸", "灵丹", "仙丹", "神丹"};
    private string[,] 突破值范围 = new string[,]
    {
        { "30-201", "300-2001", "3000-20001", "30000-200001", "300000-2000001" },
        { "3000-20001", "30000-200001", "300000-2000001", "3000000-20000001", "30000000-200000001" },
        { "300000-2000001", "3000000-20000001", "30000000-200000001", "300000000-2000000001", "3000000000-20000000001" },
        { "30000000-200000001", "300000000-2000000001", "3000000000-20000000001", "30000000000-200000000001", "300000000000-3000000000001" }
    };

    private string[] 符箓品质 = new string[] { "下品", "中品", "上品", "极品" };
    private string[] 符箓类型 = new string[] { "灵符", "仙符", "神符"};
    private int[,] 符箓攻击力 = new int[,]
    {
        { 100,300,1000,3000 },
        { 2000,6000,20000,60000},
        { 30000,100000,300000,1000000 },
    };

    private long[,] 符箓价值 = new long[,]
   {
        { 1000,10000,100000,1000000 },
        { 200000,2000000,20000000,200000000 },
        { 40000000,400000000,4000000000,40000000000 },
   };

    private string[] 灵石品质 = new string[] { "下品", "中品", "上品", "极品" };
    private string[] 灵石类型 = new string[] { "灵石", "仙石", "神石" };
    private long[,] 灵石价格 = new long[,]
    {
       { 100,1000,10000,100000 },
       {30000, 300000, 3000000, 30000000 },
       { 10000000, 100000000, 1000000000, 10000000000 },
    };

    private int[,] 灵石每月增加修为 = new int[,]
   {
        { 10,50,300,1000 },
        {  500,2000, 10000, 50000 },
        {  50000, 200000, 1000000, 5000000 },
   };

    private int[,] 灵石持续时间 = new int[,]
   {
        { 12,24,36,120 },
        {72 ,180,360, 720 },
        {240 ,600 ,1200 , 2400},
   };


    public 消耗品(int t) : this(t, 0, 0)
    {
    }

    public 消耗品(int t, int p, int l)//种类，品质，类型
    {
        种类 = t;
        品质 = p;
        类型 = l;

        数量 = 1;

        if (t == 0)
        {
            名称 = string.Format("{0}{1}", 灵石品质[p], 灵石类型[l]);

            // Example: p 1 and l 0 give 中品灵石, which adds 50 per month for 24 months and is worth
            // 1000; the remaining time starts full.
            每月增加修为 = 灵石每月增加修为[l, p];
            持续时间 = 灵石持续时间[l, p];
            剩余持续时间 = 持续时间;
            价值 = 灵石价格[l, p];
        }
        else if (t == 1)
        {
            名称 = string.Format("{0}{1}", 丹药品质[p], 丹药类型[l]);
        
            // The long bounds select the float overload of Random.Range, and the result is
            // truncated to long.
            突破值 = (long)Random.Range(long.Parse(突破值范围[l, p].Split('-')[0]), long.Parse(突破值范围[l, p].Split('-')[1]));

            价值 = 突破值;
        }
        else
        {
            名称 = string.Format("{0}{1}", 符箓品质[p],  符箓类型[l]);

            攻击力 = 符箓攻击力[l,p];

            价值 = 符箓价值[l, p];
        }

        // Stone and talisman qualities start at 下品 while pill qualities start at 次品, so non-pills
        // shift the background index up by one. The glow image index shifts the same way.
        // Non-pills always glow, while pills glow only above 次品.
        底图= 数据.单例.品质对应底图[t == 1 ? p : p + 1];
        发光 = t == 1 ? p > 0 : true;
        发光图 = 数据.单例.类型对应发光图[t == 1 ? l : l + 1];
        图标 = t == 0 ? "灵石仙石神石" : t == 1 ? "丹药" : "符咒";
    }

    /// <summary>
    /// Gives the fraction of the duration still left, falling from 1 when fresh toward 0. Example:
    /// 6 of 12 months left gives 0.5. Only stones set 持续时间.
    /// </summary>
    public float 持续时间小数 { get { return 剩余持续时间 * 1.0f / 持续时间; } }
}
