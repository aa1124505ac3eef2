/*
 * Snapshots a player's character into display fields. Stats are read through 角色's properties, so
 * the HP cap, 战力 and current values already include talents, the weapon and the caps. Ages are
 * stored as the formatted year-month strings, the score is truncated to int, and missing equipment
 * is recorded as 无.
 */
using UnityEngine;

[System.Serializable]
public class 已故角色
{
    public string 名称;

    public string 境界;
    public long 战力;
    public long 速度;
    public long 血量;
    public long 血上;
    public long 灵;
    public long 灵上;

    public string 年;
    public string 寿;

    public int 分;
    public string 难度;

    public string 武器;
    public string 功法;
    public string 灵石;

    public 已故角色(玩家 w)
    {
        名称 = w.玩家角色.名称;
        境界 = w.玩家角色.大境界名称;
        战力 = w.玩家角色.战力;
        速度 = w.玩家角色.速度;
        血量 = w.玩家角色.血量;
        血上 = w.玩家角色.血量上限;
        灵 = w.玩家角色.灵力;
        灵上 = w.玩家角色.灵力上限;
        年 = w.玩家角色.年龄;
        寿 = w.玩家角色.寿命;
        分 = (int)w.评分;
        难度 = w.难度名称;
        武器 = w.玩家角色.武器 != null ? w.玩家角色.武器.名称:"无";
        功法 = w.玩家角色.功法 != null ? w.玩家角色.功法.名称 : "无";
        灵石 = w.玩家角色.灵石 != null ? w.玩家角色.灵石.名称 : "无";

    }
}
