/*
 * Global data singleton that holds several kinds of shared data. It keeps references to UI scripts
 * that register themselves, talent, draw and breakthrough tables from XML, material lists and the
 * talent dictionary. It also holds market generation tables and fixed name arrays indexed by
 * realm, map, quality or type.
 */
using System.Collections.Generic;
using System.Xml;

public class 数据 : 单例模式<数据>
{
    /// <summary>
    /// Scripts set these fields themselves, as 选择天赋.Start does, so other scripts can reach them
    /// through 数据.单例.
    /// </summary>
    public 首页 首页脚本;
    public 存档 存档脚本;
    public 背包 背包脚本;
    public 战斗面板 战斗脚本;
    public 选择天赋 选择天赋脚本;
    public 游戏首页 游戏首页脚本;
    public 物品详情 物品详情脚本;
    public 年事已高 年事已高脚本;

    public XmlNodeList 天赋列表;
    /// <summary>
    /// Indexed by map number; each entry's first seven children are the draw tiers read by
    /// 抽卡.初始化抽卡概率.
    /// </summary>
    public XmlNodeList 抽卡概率列表;
    public XmlNodeList 突破相关列表;
    public List<材料> 材料列表;
    public List<材料> 矿石列表;
    public List<材料> 药草列表;
    /// <summary>
    /// Looked up by talent number; 选择天赋.重置天赋池 expects keys 0 through 57.
    /// </summary>
    public Dictionary<int, 天赋> 天赋词典;
    public List<已故角色> 已故角色列表;

    public float[,] 市场武器生成规则;
    public int[,] 市场武器品质;
    public int[,] 市场武器类型;
    public float[,] 市场灵石生成规则;
    public int[,] 市场灵石品质;
    public int[,] 市场灵石类型;
    public float[,] 市场丹药生成规则;
    public int[,] 市场丹药品质;
    public int[,] 市场丹药类型;
    public float[,] 市场符箓生成规则;
    public int[,] 市场符箓品质;
    public int[,] 市场符箓类型;
    public float[,] 市场矿石生成规则;
    public int[,] 市场矿石品质;
    public int[,] 市场矿石类型;
    public float[,] 市场药草生成规则;
    public int[,] 市场药草品质;
    public int[,] 市场药草类型;
    public float[,] 市场功法生成规则;
    public int[,] 市场功法品质;
    public int[,] 市场功法类型;

    public string[] 大境界名称数组 = new string[] { "筑基期", "练气期", "金丹期", "元婴期", "洞虚期", "分神期", "合体期", "渡劫期", "大乘期", "凡仙", "天仙", "金仙", "玄仙", "半神", "大神", "天神", "神王", "天尊" };
    public string[] 小境界名称数组1 = new string[] { "一阶", "二阶", "三阶", "四阶", "五阶", "六阶", "七阶", "八阶", "九阶", "十阶" };
    public string[] 小境界名称数组2 = new string[] { "初期", "中期", "后期", "大圆满" };
    public string[] 小境界名称数组3 = new string[] { "一品", "二品", "三品", "四品", "五品", "六品", "七品", "八品", "九品", "大圆满" };
    /// <summary>
    /// Indexed by 玩家.所在地图; 前往地图消耗时间 runs parallel to it, with nine entries each.
    /// </summary>
    public string[] 地图名称 = new string[] { "凡间六州", "极西修真界", "无边海域", "苍流域", "幻仙境", "仙界九塔", "玄天秘境", "下级神界", "神界" };
    public int[] 前往地图消耗时间 = new int[] { 6, 36, 180, 1200, 62500, 30000, 120000, 600000, 3600000 };
    public string[] 品质对应底图 = new string[] { "次品框", "下品框", "中品框", "上品框", "极品框" };
    public string[] 类型对应发光图 = new string[] { "名器", "灵器", "仙器", "神器" };
}
