/*
 * Loads static game data from XML text assets into the 数据 singleton during Awake: talent,
 * draw-probability and breakthrough lists, the talent dictionary, material lists and the market
 * generation tables. Start then loads 已故角色列表 from 存档类. Every file goes through 读取xml, which
 * returns the children of the root 数据 element, and the loaders index those children by position,
 * so element order is part of each file's format. The class also shows prompt bars and quits the
 * application.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using UnityEngine.UI;


public class 首页 : MonoBehaviour
{
    [SerializeField]
    private Transform 提示框容器;
    [SerializeField]
    private GameObject 提示条;

    private void Awake()
    {
        // 限制为单指输入
        Input.multiTouchEnabled = false;
        单例模式<数据>.单例.首页脚本 = this;
        // Running this in Awake puts the data in place before the Start methods of objects active
        // at scene load, including this class's own Start.
        初始化游戏数据();
    }

    void Start()
    {
        单例模式<数据>.单例.已故角色列表 = 存档类.读取前世();

    }

    public void 一键加群()
    {
        Application.OpenURL("mqqopensdkapi://bizAgent/qm/qr?url=http%3A%2F%2Fqm.qq.com%2Fcgi-bin%2Fqm%2Fqr%3Ffrom%3Dapp%26p%3Dandroid%26jump_from%3Dwebapi%26k%3DGROUP_KEY_PLACEHOLDER");
    }


    public void 初始化游戏数据()
    {
        单例模式<数据>.单例.天赋列表 = 读取xml("xml/天赋");
        单例模式<数据>.单例.抽卡概率列表 = 读取xml("xml/抽卡概率");
        单例模式<数据>.单例.突破相关列表 = 读取xml("xml/突破相关");

        // The dictionary is created fresh before it is filled, because Dictionary.Add throws on a
        // duplicate key; a second initialisation therefore starts empty instead of failing.
        单例模式<数据>.单例.天赋词典 = new Dictionary<int, 天赋>();
        初始化天赋词典();

        初始化材料();

        初始化市场物品生成规则();
    }

    private void 初始化市场物品生成规则()
    {
        // Going by the calls below, root child 0 holds weapons, 1 items (灵石 0, 丹药 1, 符箓 2), 2
        // materials (矿石 0, 药草 1) and 3 功法.
        XmlNodeList xml列表 = 读取xml("xml/市场生成物品规则");
        //拿武器的生成规则
        市场武器生成规则(xml列表);
        //拿功法的生成规则
        市场功法生成规则(xml列表);
        //拿物品中灵石的生成规则
        市场灵石生成规则(xml列表, 1, 0);
        //拿物品中丹药的生成规则
        市场丹药生成规则(xml列表, 1, 1);
        //拿物品中符箓的生成规则
        市场符箓生成规则(xml列表, 1, 2);
        //拿材料中矿石的生成规则
        市场矿石生成规则(xml列表, 2, 0);
        //拿材料中药草的生成规则
        市场药草生成规则(xml列表, 2, 1);
    }

    /// <summary>
    /// 列表[v] has one child per quality tier, and each tier's child n lists the entries. The arrays
    /// are sized as tier count times tier 0's entry count. A later tier with more entries throws
    /// IndexOutOfRangeException, and one with fewer leaves its trailing cells at 0.
    /// </summary>
    private void 市场灵石生成规则(XmlNodeList 列表, int v, int n)
    {
        int 宝石品质数量 = 列表[v].ChildNodes.Count;
        int 灵石数量 = 列表[v].ChildNodes[0].ChildNodes[n].ChildNodes.Count;
        单例模式<数据>.单例.市场灵石生成规则 = new float[宝石品质数量, 灵石数量];
        单例模式<数据>.单例.市场灵石品质 = new int[宝石品质数量, 灵石数量];
        单例模式<数据>.单例.市场灵石类型 = new int[宝石品质数量, 灵石数量];
        for (int i = 0; i < 宝石品质数量; i++)
        {
            灵石数量 = 列表[v].ChildNodes[i].ChildNodes[n].ChildNodes.Count;
            for (int j = 0; j < 灵石数量; j++)
            {
                // Entry text is split on commas, with field 0 parsed as a float and fields 1 and 2
                // as ints; for example, "0.5,2,3" stores 0.5, 2 and 3. A missing field throws
                // IndexOutOfRangeException, and non-numeric text throws FormatException.
                单例模式<数据>.单例.市场灵石生成规则[i, j] = float.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[0]);
                单例模式<数据>.单例.市场灵石品质[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[1]);
                单例模式<数据>.单例.市场灵石类型[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[2]);
            }
        }
    }
    /// <summary>
    /// Uses the same layout and parsing as the 灵石 loader but fills the 丹药 arrays.
    /// </summary>
    private void 市场丹药生成规则(XmlNodeList 列表, int v, int n)
    {
        int 宝石品质数量 = 列表[v].ChildNodes.Count;
        int 丹药数量 = 列表[v].ChildNodes[0].ChildNodes[n].ChildNodes.Count;
        单例模式<数据>.单例.市场丹药生成规则 = new float[宝石品质数量, 丹药数量];
        单例模式<数据>.单例.市场丹药品质 = new int[宝石品质数量, 丹药数量];
        单例模式<数据>.单例.市场丹药类型 = new int[宝石品质数量, 丹药数量];
        for (int i = 0; i < 宝石品质数量; i++)
        {
            丹药数量 = 列表[v].ChildNodes[i].ChildNodes[n].ChildNodes.Count;
            for (int j = 0; j < 丹药数量; j++)
            {
                单例模式<数据>.单例.市场丹药生成规则[i, j] = float.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[0]);
                单例模式<数据>.单例.市场丹药品质[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[1]);
                单例模式<数据>.单例.市场丹药类型[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[2]);
            }
        }
    }
    /// <summary>
    /// Uses the same layout and parsing as the 灵石 loader but fills the 符箓 arrays.
    /// </summary>
    private void 市场符箓生成规则(XmlNodeList 列表, int v, int n)
    {
        int 宝石品质数量 = 列表[v].ChildNodes.Count;
        int 符箓数量 = 列表[v].ChildNodes[0].ChildNodes[n].ChildNodes.Count;
        单例模式<数据>.单例.市场符箓生成规则 = new float[宝石品质数量, 符箓数量];
        单例模式<数据>.单例.市场符箓品质 = new int[宝石品质数量, 符箓数量];
        单例模式<数据>.单例.市场符箓类型 = new int[宝石品质数量, 符箓数量];
        for (int i = 0; i < 宝石品质数量; i++)
        {
            符箓数量 = 列表[v].ChildNodes[i].ChildNodes[n].ChildNodes.Count;
            for (int j = 0; j < 符箓数量; j++)
            {
                单例模式<数据>.单例.市场符箓生成规则[i, j] = float.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[0]);
                单例模式<数据>.单例.市场符箓品质[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[1]);
                单例模式<数据>.单例.市场符箓类型[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[2]);
            }
        }
    }
    /// <summary>
    /// Uses the same layout and parsing as the 灵石 loader but fills the 矿石 arrays.
    /// </summary>
    private void 市场矿石生成规则(XmlNodeList 列表, int v, int n)
    {
        int 宝石品质数量 = 列表[v].ChildNodes.Count;
        int 矿石数量 = 列表[v].ChildNodes[0].ChildNodes[n].ChildNodes.Count;
        单例模式<数据>.单例.市场矿石生成规则 = new float[宝石品质数量, 矿石数量];
        单例模式<数据>.单例.市场矿石品质 = new int[宝石品质数量, 矿石数量];
        单例模式<数据>.单例.市场矿石类型 = new int[宝石品质数量, 矿石数量];
        for (int i = 0; i < 宝石品质数量; i++)
        {
            矿石数量 = 列表[v].ChildNodes[i].ChildNodes[n].ChildNodes.Count;
            for (int j = 0; j < 矿石数量; j++)
            {
                单例模式<数据>.单例.市场矿石生成规则[i, j] = float.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[0]);
                单例模式<数据>.单例.市场矿石品质[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[1]);
                单例模式<数据>.单例.市场矿石类型[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[2]);
            }
        }
    }
    /// <summary>
    /// Uses the same layout and parsing as the 灵石 loader but fills the 药草 arrays.
    /// </summary>
    private void 市场药草生成规则(XmlNodeList 列表, int v, int n)
    {
        int 宝石品质数量 = 列表[v].ChildNodes.Count;
        int 药草数量 = 列表[v].ChildNodes[0].ChildNodes[n].ChildNodes.Count;
        单例模式<数据>.单例.市场药草生成规则 = new float[宝石品质数量, 药草数量];
        单例模式<数据>.单例.市场药草品质 = new int[宝石品质数量, 药草数量];
        单例模式<数据>.单例.市场药草类型 = new int[宝石品质数量, 药草数量];
        for (int i = 0; i < 宝石品质数量; i++)
        {
            药草数量 = 列表[v].ChildNodes[i].ChildNodes[n].ChildNodes.Count;
            for (int j = 0; j < 药草数量; j++)
            {
                单例模式<数据>.单例.市场药草生成规则[i, j] = float.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[0]);
                单例模式<数据>.单例.市场药草品质[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[1]);
                单例模式<数据>.单例.市场药草类型[i, j] = int.Parse(列表[v].ChildNodes[i].ChildNodes[n].ChildNodes[j].InnerText.Split(',')[2]);
            }
        }
    }

    /// <summary>
    /// Unlike the grouped loaders, each tier of root child 0 holds its entries directly, with no
    /// n-th subgroup; the same sizing rule against tier 0 applies.
    /// </summary>
    private void 市场武器生成规则(XmlNodeList 列表)
    {
        //这里的生成规则从不同子节点进行循环（第一层级12345）
        int 武器品质数量 = 列表[0].ChildNodes.Count;
        //这里的生成规则从不同子节点进行循环（第二层级武器类型）
        int 武器数量 = 列表[0].ChildNodes[0].ChildNodes.Count;
        单例模式<数据>.单例.市场武器生成规则 = new float[武器品质数量, 武器数量];
        单例模式<数据>.单例.市场武器品质 = new int[武器品质数量, 武器数量];
        单例模式<数据>.单例.市场武器类型 = new int[武器品质数量, 武器数量];
        for (int i = 0; i < 武器品质数量; i++)
        {
            武器数量 = 列表[0].ChildNodes[i].ChildNodes.Count;
            for (int j = 0; j < 武器数量; j++)
            {
                单例模式<数据>.单例.市场武器生成规则[i, j] = float.Parse(列表[0].ChildNodes[i].ChildNodes[j].InnerText.Split(',')[0]);
                单例模式<数据>.单例.市场武器品质[i, j] = int.Parse(列表[0].ChildNodes[i].ChildNodes[j].InnerText.Split(',')[1]);
                单例模式<数据>.单例.市场武器类型[i, j] = int.Parse(列表[0].ChildNodes[i].ChildNodes[j].InnerText.Split(',')[2]);
            }

        }
    }

    /// <summary>
    /// Mirrors the weapon loader, reading from root child 3 and writing the 功法 arrays; only the
    /// local variable names are shared with the weapon loader.
    /// </summary>
    private void 市场功法生成规则(XmlNodeList 列表)
    {
        int 武器品质数量 = 列表[3].ChildNodes.Count;
        int 武器数量 = 列表[3].ChildNodes[0].ChildNodes.Count;
        单例模式<数据>.单例.市场功法生成规则 = new float[武器品质数量, 武器数量];
        单例模式<数据>.单例.市场功法品质 = new int[武器品质数量, 武器数量];
        单例模式<数据>.单例.市场功法类型 = new int[武器品质数量, 武器数量];
        for (int i = 0; i < 武器品质数量; i++)
        {
            武器数量 = 列表[3].ChildNodes[i].ChildNodes.Count;
            for (int j = 0; j < 武器数量; j++)
            {
                单例模式<数据>.单例.市场功法生成规则[i, j] = float.Parse(列表[3].ChildNodes[i].ChildNodes[j].InnerText.Split(',')[0]);
                单例模式<数据>.单例.市场功法品质[i, j] = int.Parse(列表[3].ChildNodes[i].ChildNodes[j].InnerText.Split(',')[1]);
                单例模式<数据>.单例.市场功法类型[i, j] = int.Parse(列表[3].ChildNodes[i].ChildNodes[j].InnerText.Split(',')[2]);
            }
        }
    }

    public void 初始化天赋词典()
    {
        int 数组长度 = 单例模式<数据>.单例.天赋列表.Count;
        int 组内数量 = 0;
        for (int i = 0; i < 数组长度; i++)
        {
            组内数量 = 单例模式<数据>.单例.天赋列表[i].ChildNodes.Count;
            for (int j = 0; j < 组内数量; j++)
            {
                // The key is the entry's first attribute parsed as an int, and the group's
                // attributes 1 and 2 plus the entry node go to 天赋, so attribute order in the XML
                // matters. A key repeated anywhere throws ArgumentException.
                单例模式<数据>.单例.天赋词典.Add(int.Parse(单例模式<数据>.单例.天赋列表[i].ChildNodes[j].Attributes[0].Value),
                      new 天赋(单例模式<数据>.单例.天赋列表[i].Attributes[1].Value,
                      单例模式<数据>.单例.天赋列表[i].Attributes[2].Value,
                      单例模式<数据>.单例.天赋列表[i].ChildNodes[j]));
            }
        }
    }

    public void 初始化材料()
    {
        XmlNodeList 材料 = 读取xml("xml/矿石和药草");
        单例模式<数据>.单例.材料列表 = new List<材料>();
        单例模式<数据>.单例.矿石列表 = new List<材料>();
        单例模式<数据>.单例.药草列表 = new List<材料>();
        // 材料列表 holds the same objects, ores first and then herbs. With 3 ores and 2 herbs, herb 0
        // sits at 材料列表[3].
        for (int i = 0, j = 材料[0].ChildNodes.Count; i < j; i++)
        {
            单例模式<数据>.单例.矿石列表.Add(new 材料(材料[0].ChildNodes[i], 0));
            单例模式<数据>.单例.材料列表.Add(单例模式<数据>.单例.矿石列表[i]);
        }
        for (int i = 0, j = 材料[1].ChildNodes.Count; i < j; i++)
        {
            单例模式<数据>.单例.药草列表.Add(new 材料(材料[1].ChildNodes[i], 1));
            单例模式<数据>.单例.材料列表.Add(单例模式<数据>.单例.药草列表[i]);
        }
    }


    /// <summary>
    /// Loads a TextAsset by Resources path, given without its extension. A missing asset makes
    /// textAsset null and throws at .text, and a root not named 数据 makes SelectSingleNode return
    /// null.
    /// </summary>
    public XmlNodeList 读取xml(string path)
    {
        //使用Resources.Load读取文件
        TextAsset textAsset = Resources.Load(path) as TextAsset;
        //手机端，这里需要使用XmlDocument
        XmlDocument xmlDocument = new XmlDocument();
        xmlDocument.LoadXml(textAsset.text);

        //读取root节点下的所有子节点
        return xmlDocument.SelectSingleNode("数据").ChildNodes;
    }

    public void 退游戏()
    {
        // Application.Quit is ignored in the Unity Editor.
        Application.Quit();
    }

    public void 提示(string str)
    {
        // Each call adds a new bar under 提示框容器, and this method never removes it.
        GameObject 游离框架 = Instantiate(提示条, 提示框容器);
        // Find("Text") needs a direct child with that name. Formatting with "{0}" turns a null str
        // into an empty string.
        游离框架.transform.Find("Text").GetComponent<Text>().text = string.Format("{0}", str);
    }
}
