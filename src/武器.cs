/*
 * Rolls a weapon from a quality p and a type l, both 0–4. Damage, durability and toughness come
 * from per-type ranges scaled by per-quality multipliers, the value combines all three, and the
 * display fields come from 数据.单例 lookups.
 */
using UnityEngine;

[System.Serializable]
public class 武器 
{
    public string 名称;
    public long 伤害加成;
    
    public long 耐久度;
    public long 耐久度上限;
    public long 韧性;
    public long 韧性上限;

    public long 价值;
    public int 品质;
    public int 类型;

    /// <summary>
    /// 0-4
    /// </summary>
    public string 底图;
    public bool 发光;
    public string 发光图;
    public string 图标;//物品图标类型


    public string[] 品质名称 = new string[] { "次品", "下品", "中品", "上品", "极品" };
    public string[] 类型名称 = new string[] { "利器", "名器", "灵器", "仙器", "神器" };

    private string[] 伤害相关 = new string[] { "2-7", "20-61", "200-601", "2000-6001", "20000-60001" };
    private string[] 耐久相关 = new string[] { "10-31", "60-601", "600-6001", "6000-60001", "60000-600001" };
    private string[] 韧性相关 = new string[] { "1-5", "10-41", "100-401", "1000-4001", "10000-40001" };

    private float[,] 属性相关倍数 = new float[,]
    {
        {0.5f,1,3,10,30 },//品质对应伤害
        {0.5f,1,5,20,10 },//品质对应耐久
        {0.5f,1,2,4,8 }//品质对应韧性
    };

    private float[,] 价值倍数相关 = new float[,]
    {
        { 0.3f,1,5,20,100 },
        { 3,10,50,200,1000 },
        { 30,100,500,2000,10000 },
        { 300,1000,5000,20000,100000 },
        { 3000,10000,50000,200000,1000000 }
    };

    public 武器() : this(0, 0)
    {
    }

    public 武器(int p, int l)//p品质,l类型
    {
        名称 = 品质名称[p] + 类型名称[l];

        // Example with p 2 and l 1: the long bounds select the float overload, damage rolls a
        // float in 20–61, is multiplied by 3 and floored, so a roll of 30.4 gives 91.
        伤害加成 = Mathf.FloorToInt(Random.Range(long.Parse(伤害相关[l].Split('-')[0]),
            long.Parse(伤害相关[l].Split('-')[1])) * 属性相关倍数[0, p]);
        耐久度 = Mathf.FloorToInt(Random.Range(long.Parse(耐久相关[l].Split('-')[0])
           , long.Parse(耐久相关[l].Split('-')[1])) * 属性相关倍数[1, p]);
        韧性 = Mathf.FloorToInt(Random.Range(long.Parse(韧性相关[l].Split('-')[0])
          , long.Parse(韧性相关[l].Split('-')[1])) * 属性相关倍数[2, p]);

        // Damage weighs 10 and toughness 20 per point. Example: durability 100, damage 91 and
        // toughness 20 give 1410, times 价值倍数相关[1,2] = 50, for 70500.
        价值 = (long)((耐久度 + 伤害加成 * 10 + 韧性 * 20) * 价值倍数相关[l, p]);

        耐久度上限 = 耐久度;
        韧性上限 = 韧性;

        底图= 数据.单例.品质对应底图[p];
        // Only types above 0 glow, and their glow image sits at index l - 1.
        发光=l>0;
        if (l>0)
        {
            发光图 = 数据.单例.类型对应发光图[l- 1];
        }
       
        图标 = "武器";
    }
}
