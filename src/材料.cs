/*
 * Builds a crafting material from an XML node read by attribute position: 0 quality, 1 type, 2
 * name, 3 value, 4 five "-"-separated integers for 合成概率, 5 合成结果 and 6 等级.
 */
using UnityEngine;

[System.Serializable]
public class 材料 
{
    public int 材料种类;//0矿石，1药草，2灵药，3仙草，4神草

    public int 等级;//该材料对应合成配方
    public int 品质;//0下品，1中品，2上品，3极品
    public int 类型;//0次品，1灵，2仙，3神
    public long 价值;

    public int[] 合成概率 = new int[5];


    public int 合成结果;
    public string 名称;
    public long 数量;
    /// <summary>
    /// 0-4
    /// </summary>
    public string 底图;
    public bool 发光;
    public string 发光图;
    public string 图标;//物品图标类型


    public 材料(System.Xml.XmlNode n,int t)
    {
        材料种类 = t;

        品质 = int.Parse(n.Attributes[0].Value);
        类型 = int.Parse(n.Attributes[1].Value);
        价值 = long.Parse(n.Attributes[3].Value);
        合成结果 = int.Parse(n.Attributes[5].Value);
        名称 = n.Attributes[2].Value;
        等级 = int.Parse(n.Attributes[6].Value);
        数量 = 1;
        // Attribute 4 must hold at least five integers, or the loop throws.
        string[] 获取概率列表 = n.Attributes[4].Value.Split('-');
        for (int i = 0; i < 5; i++)
        {
            合成概率[i] = int.Parse(获取概率列表[i]);
        }

        底图= 数据.单例.品质对应底图[品质];
        发光=类型>0;
        // Types above 0 glow and use glow image 类型 - 1; type 0 takes index 0 with 发光 false. Kind 0
        // shows the ore icon and every other kind the herb icon.
        发光图 = 数据.单例.类型对应发光图[类型>0? 类型 - 1:类型];
        图标 = t == 0 ? "矿石" : "药草灵草仙草神草";
    }
}
