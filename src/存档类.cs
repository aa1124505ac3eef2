/*
 * Saves and loads the player's state and the list of dead characters with BinaryFormatter. 存档
 * copies the fields of 单例模式<玩家>.单例 into a 临时存档 and serializes it to the given path, and 读档
 * deserializes one and passes it to that player's 读档. 更新已故列表 adds a 已故角色 built from the current
 * player to 数据's list, then rewrites the whole list to one fixed file under persistentDataPath;
 * 读取前世 reads that file back, or gives an empty list when it is missing.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.IO; //用于处理存储数据硬盘文件上输入输出的引用
using System.Runtime.Serialization.Formatters.Binary;//用于完成序列化的引用
public class 存档类
{
    /// <summary>
    /// 从硬盘读取存档并使用里的信息
    /// </summary>
    /// <param name="path">存档路径</param>
    public static void 读档(string path)
    {
        临时存档 曾经的我;//只是个变量名，不要当真
        BinaryFormatter 格式化器 = new BinaryFormatter();
        using FileStream 文件读取管道 = File.Open(path, FileMode.Open);
        // File.Open with FileMode.Open throws when the file is missing, and the cast throws when
        // the file holds another type.
        曾经的我 = (临时存档)格式化器.Deserialize(文件读取管道);
        单例模式<玩家>.单例.读档(曾经的我);
        文件读取管道.Close();
    }
    /// <summary>
    /// 保存存档到硬盘
    /// </summary>
    /// <param name="path">存档路径</param>
    public static void 存档(string path)
    {
        临时存档 临时存档 = new 临时存档(单例模式<玩家>.单例);//只是个变量名，不要当真
        BinaryFormatter 格式化器 = new BinaryFormatter();
        // File.Create truncates any existing file, so each save replaces the previous one at that
        // path.
        FileStream 文件读取管道 = File.Create(path);
        格式化器.Serialize(文件读取管道, 临时存档);
        文件读取管道.Close();
    }
    /// <summary>
    /// 删除硬盘上的存档
    /// </summary>
    /// <param name="path">存档路径</param>
    public static void 删档(string path)
    {
        File.Delete(path);
    }
    public static void 更新已故列表()
    {
        单例模式<数据>.单例.已故角色列表.Add(new 已故角色(单例模式<玩家>.单例));
        存档前世();
    }
    public static void 存档前世()
    {
        BinaryFormatter 格式化器 = new BinaryFormatter();
        FileStream 文件读取管道 = File.Create(Application.persistentDataPath + "qsjs.txt");
        // The whole list is serialized every time, so the file always holds all dead characters,
        // not just the newest.
        格式化器.Serialize(文件读取管道, 单例模式<数据>.单例.已故角色列表);
        文件读取管道.Close();
    }
    public static List<已故角色> 读取前世()
    {
        if (File.Exists(Application.persistentDataPath + "qsjs.txt"))
        {
            BinaryFormatter 格式化器 = new BinaryFormatter();
            using FileStream 文件读取管道 = File.Open(Application.persistentDataPath + "qsjs.txt", FileMode.Open);
            List<已故角色> 已故角色列表 = (List<已故角色>)格式化器.Deserialize(文件读取管道);
            文件读取管道.Close();
            return 已故角色列表;
        }
        else
        {
            // A missing file yields an empty list, so callers never have to handle null.
            return new List<已故角色>();
        }
    }
}
/// <summary>
/// BinaryFormatter requires this attribute, and every field's type must be serializable too, or
/// Serialize throws.
/// </summary>
[System.Serializable]
public class 临时存档
{
    public long 当前修为;
    public long 每天增加修为;
    public 角色 玩家角色;
    public 抽卡 玩家抽卡;
    public 突破 突破相关;
    public int 所在地图;
    public bool 冒险模式;
    public long 经验;
    public long 经验上限;
    public int 难度;
    public float[] 敌人类型概率;

    public long 黄金;

    public List<武器> 武器背包;
    public List<消耗品> 消耗品背包;
    public List<材料> 材料背包;
    public List<功法> 功法背包;
    /// <summary>
    /// 市场
    /// </summary>
    public List<武器> 市场武器列表;
    public List<消耗品> 市场消耗品列表;
    public List<材料> 市场材料列表;
    public List<功法> 市场功法列表;
    public bool[] 卡池;
    /// <summary>
    /// Lists and arrays are assigned by reference, so until serialization this snapshot shares them
    /// with the live player.
    /// </summary>
    public 临时存档(玩家 w)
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
}
