/*
 * Checks finer rules under the jobs: talent refreshes, the draw pity, breakthrough costs,
 * crafting, repairs and battle edge cases. Tests write fields on Player, Hero and new 角色 enemies
 * directly to reach a case, start a battle with Fight instead of drawing a card, and advance it by
 * clicking the round button. PickTalent rerolls the talent page until a wanted attribute is
 * offered, since the offers come from the seeded Random.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The rules that the jobs rest on, and the mends of the slips.</summary>
public class RuleTests : GameTest
{
    void Fight(角色 enemy)
    {
        // Opens the battle with the given enemy directly; the frame afterwards lets the panel
        // build before any click.
        数据.单例.战斗脚本.打开战斗场景(Hero, enemy);
        scene.Frame();
    }

    void PlayRounds()
    {
        // Stops as soon as the result panel appears, or after twenty rounds.
        for (int round = 0; round < 20 && !Shown("首页/战斗面板/战斗结果面板"); round++) Click("首页/战斗面板/开始回合");
    }

    /// <summary>Picks a talent that raises the attribute, rolling new talents until one does; gives its path and value.</summary>
    (string, int) PickTalent(string attribute)
    {
        Transform box = scene.Find("首页/选择天赋/天赋容器").transform;
        while (true)
        {
            for (int i = 0; i < 9; i++)
            {
                string label = box.GetChild(i).GetChild(0).GetComponent<Text>().text;
                // Scans the first nine labels for ">attribute+", and reads the value between "+"
                // and the next "<", e.g. ">黄金+500<" gives 500; with no match it refreshes and
                // scans again.
                if (!label.Contains(">" + attribute + "+")) continue;
                Click("首页/选择天赋/天赋容器/" + i);
                return ("首页/选择天赋/天赋容器/" + i, int.Parse(label.Split('+')[1].Split('<')[0]));
            }
            Click("首页/选择天赋/刷新天赋");
        }
    }

    [Fact]
    public void Talent_gold_reaches_the_game_and_a_refresh_starts_from_a_fresh_player()
    {
        // Gold from the ad button and added ores must both be cleared by the refresh, which starts
        // from a fresh player.
        Click("首页/开始游戏", "首页/存档/0", "首页/选择难度页面/普通", "首页/选择天赋/黄金加10000");
        Player.材料入包(数据.单例.矿石列表[0], 4);
        Click("首页/选择天赋/刷新天赋");
        Assert.Equal(0, Player.黄金);
        Assert.Empty(Player.材料背包);
        (_, int gold) = PickTalent("黄金");
        // Only the gold of the talent picked after the refresh reaches the home screen.
        Click("首页/选择天赋/开始游戏");
        Assert.Equal("黄金：" + gold, Text("首页/游戏首页/玩家黄金"));
    }

    [Fact]
    public void Taking_back_a_lingli_talent_leaves_lingli_at_zero()
    {
        Click("首页/开始游戏", "首页/存档/0", "首页/选择难度页面/普通");
        (string talent, int value) = PickTalent("灵力上限");
        // Picking a lingli-cap talent shows value/value; taking it back must leave both at 0.
        Assert.Equal($"{value}/{value}", Text("首页/选择天赋/蓝量"));
        Click(talent);
        Assert.Equal("0/0", Text("首页/选择天赋/蓝量"));
    }

    [Fact]
    public void Ten_draws_without_purple_or_better_make_the_next_purple()
    {
        NewGame(0);
        // without counts draws since the last 素材/3, 4 or 5; once it reaches ten the next draw must
        // be 素材/3. Resting every tenth draw turns the ten cards back, so DrawCard always finds
        // one.
        int without = 0, forced = 0;
        for (int draw = 1; draw <= 60; draw++)
        {
            string colour = DrawCard();
            if (without >= 10)
            {
                Assert.Equal("素材/3", colour);
                forced++;
            }
            without = colour == "素材/3" || colour == "素材/4" || colour == "素材/5" ? 0 : without + 1;
            if (draw % 10 == 0) Click("首页/游戏首页/休息");
        }
        // Shows the pity case actually occurred in sixty draws with this seed.
        Assert.True(forced > 0);
    }

    /// <summary>
    /// Each row gives the start realm, the factor on the table's base requirement, and the realm
    /// after success: (0,9) needs 3x and reaches (1,0), (2,3) needs 3x and reaches (3,0), (2,1)
    /// needs 1x and reaches (2,2).
    /// </summary>
    [Theory]
    [InlineData(0, 9, 3, 1, 0)]
    [InlineData(2, 3, 3, 3, 0)]
    [InlineData(2, 1, 1, 2, 2)]
    public void Breakthrough_triples_at_a_stage_boundary_and_steps_the_realm(int major, int minor, int factor, int nextMajor, int nextMinor)
    {
        NewGame(0);
        Hero.大境界 = major;
        Hero.小境界 = minor;
        数据.单例.游戏首页脚本.更新游戏首页场景();
        // The base is the first attribute of the major realm's row; e.g. base 100 with factor 3
        // shows 0/300.
        long need = long.Parse(数据.单例.突破相关列表[major].Attributes[0].Value) * factor;
        Assert.Equal($"0/{need}", Text("首页/游戏首页/当前经验"));

        Player.当前修为 = need;
        // Xiuwei exactly equal to the need, and 突破基本值 set to it, so success leaves 0 xiuwei.
        Player.突破相关.突破基本值 = need;
        数据.单例.游戏首页脚本.更新玩家修为();
        Click("首页/游戏首页/突破按钮", "首页/突破境界/开始突破");
        Assert.Equal((nextMajor, nextMinor, 0L), (Hero.大境界, Hero.小境界, Player.当前修为));
    }

    [Fact]
    public void A_failed_breakthrough_loses_the_xiuwei_and_keeps_the_realm()
    {
        NewGame(0);
        Player.当前修为 = 130;
        // With 突破基本值 0 the attempt fails: 100 of the 130 xiuwei is lost, leaving 30, the realm
        // stays 0,0 and the gain row 属性0 is hidden.
        Player.突破相关.突破基本值 = 0;
        数据.单例.游戏首页脚本.更新玩家修为();
        Click("首页/游戏首页/突破按钮", "首页/突破境界/开始突破");
        Assert.Equal("突破失败", Text("首页/突破境界/突破结果面板/标题"));
        Assert.Equal("损失修为：100", Text("首页/突破境界/突破结果面板/属性3/损失修为"));
        Assert.False(Shown("首页/突破境界/突破结果面板/属性0"));
        Assert.Equal((0, 0, 30L), (Hero.大境界, Hero.小境界, Player.当前修为));
    }

    [Fact]
    public void Crafting_takes_the_pill_type_from_the_herbs_and_its_quality_from_their_odds()
    {
        NewGame(0);
        // Four of herb 3 made into pills give a consumable of 种类 1 and 类型 3, with quality from 1
        // to 3.
        Player.材料入包(数据.单例.药草列表[3], 4);
        Click("首页/游戏首页/炼制", "首页/炼制/炼制类型/丹药");
        FillCraftingSlots();
        Click("首页/炼制/炼制按钮");
        消耗品 pill = Assert.Single(Player.消耗品背包);
        Assert.Equal((1, 3), (pill.种类, pill.类型));
        Assert.InRange(pill.品质, 1, 3);
    }

    [Fact]
    public void Crafting_spends_its_materials_and_the_next_round_starts_empty()
    {
        NewGame(0);
        Player.材料入包(数据.单例.矿石列表[0], 4);
        Click("首页/游戏首页/炼制");
        FillCraftingSlots();
        // The four ores are used up: the button hides, the picker offers nothing and closing
        // returns nothing.
        Click("首页/炼制/炼制按钮", "首页/炼制/炼制结果面板/再次炼制");
        Assert.Equal(0, Player.材料背包[0].数量);
        Assert.False(Shown("首页/炼制/炼制按钮"));
        Click("首页/炼制/0");
        Assert.Equal(0, Children("首页/炼制/炼制背包面板/炼制背包容器"));
        Click("首页/炼制/关闭");
        Assert.Equal(0, Player.材料背包[0].数量);
    }

    [Fact]
    public void Crafting_swaps_give_the_whole_stack_back_and_a_kind_switch_hides_the_button()
    {
        NewGame(0);
        Player.材料入包(数据.单例.矿石列表[0], 5);
        Player.材料入包(数据.单例.矿石列表[1], 6);
        // The test takes the highest-valued stack as picker item 0; swapping slot 0 to item 1 and
        // closing must give that stack back whole.
        材料 first = Player.材料背包.OrderByDescending(m => m.价值).First();
        long stack = first.数量;
        Click("首页/游戏首页/炼制", "首页/炼制/0", "首页/炼制/炼制背包面板/炼制背包容器/0/图标框");
        Click("首页/炼制/0", "首页/炼制/炼制背包面板/炼制背包容器/1/图标框", "首页/炼制/关闭");
        Assert.Equal(stack, first.数量);
        Click("首页/游戏首页/炼制");
        FillCraftingSlots();
        Assert.True(Shown("首页/炼制/炼制按钮"));
        // Four filled ore slots show the button; switching the kind to 丹药 hides it.
        Click("首页/炼制/炼制类型/丹药");
        Assert.False(Shown("首页/炼制/炼制按钮"));
    }

    [Fact]
    public void Repairs_cost_a_fifth_of_the_value_and_a_tenth_of_the_cap_or_play_an_ad_outside_a_battle()
    {
        NewGame(0);
        武器 weapon = new 武器(2, 0);
        long cap = weapon.耐久度上限;
        weapon.耐久度 = 1;
        Hero.武器 = weapon;
        Player.黄金 = 1000000000;
        Click("首页/游戏首页/背包", "首页/背包/背包_装备栏_容器/0/图标框");
        ClickLabelled("首页/物品详情/按钮容器", "瑕疵修理");
        // 瑕疵修理 cuts the cap by a tenth by integer division and refills to it, e.g. cap 250 becomes
        // 225, costing (long)(value * 0.2f).
        Assert.Equal(cap - cap / 10, weapon.耐久度上限);
        Assert.Equal(weapon.耐久度上限, weapon.耐久度);
        Assert.Equal(1000000000 - (long)(weapon.价值 * 0.2f), Player.黄金);

        weapon.耐久度 = 1;
        Click("首页/背包/背包_装备栏_容器/0/图标框");
        // Outside a battle the ad repair refills to the cap and adds no flee tip.
        ClickLabelled("首页/物品详情/按钮容器", "完美修理（广告）");
        Assert.Equal(weapon.耐久度上限, weapon.耐久度);
        Assert.Equal("完美修理武器成功", Tips.Last());
        Assert.DoesNotContain("逃跑成功", Tips);
    }

    [Fact]
    public void A_weapon_that_wears_out_in_battle_goes_back_to_the_bag()
    {
        NewGame(0);
        Hero.血量上限 = Hero.血量 = 1000000000;
        武器 weapon = new 武器(0, 0) { 耐久度 = 1 };
        Hero.武器 = weapon;
        Fight(new 角色(0));
        // Durability 1 wears out in one weapon round; the weapon leaves the hero and goes back to
        // the bag with a tip.
        Click("首页/战斗面板/操作/武器", "首页/战斗面板/开始回合");
        Assert.Null(Hero.武器);
        Assert.Same(weapon, Assert.Single(Player.武器背包));
        Assert.Contains("您的武器已报废", Tips);
    }

    [Fact]
    public void A_technique_that_kills_and_then_costs_hp_pays_the_victory_once()
    {
        NewGame(0);
        Hero.血量上限 = Hero.血量 = 1000000000;
        Hero.速度 = 1000000;
        Hero.灵力 = 0;
        Hero.功法 = new 功法(0, 0);
        // The enemy has 1 health and the hero is far faster with no lingli; the result text and
        // the gold must show the reward exactly once.
        角色 enemy = new 角色(0) { 功法 = null, 武器 = null };
        enemy.血量 = 1;
        Fight(enemy);
        Click("首页/战斗面板/操作/功法", "首页/战斗面板/开始回合");
        Assert.Equal($"获得{enemy.奖励}两黄金\n", Text("首页/战斗面板/战斗结果面板/说明"));
        Assert.Equal(enemy.奖励, Player.黄金);
    }

    [Fact]
    public void Enemies_keep_their_scaled_lingli_and_their_technique_price_on_high_maps()
    {
        NewGame(0);
        角色 beast;
        // Rolls until 角色类型2 is 1; its spirit cap must be above 0 and shown full. On map 7 a
        // technique is priced at 攻击力 times 1000000.
        do beast = new 角色(2); while (beast.角色类型2 != 1);
        Fight(beast);
        Assert.True(beast.灵力上限 > 0);
        Assert.Equal($"{beast.灵力上限}/{beast.灵力上限}", Text("首页/战斗面板/敌人/敌人灵力"));

        Player.所在地图 = 7;
        角色 enemy;
        do enemy = new 角色(2); while (enemy.功法 == null);
        Fight(enemy);
        Click("首页/战斗面板/敌人/敌人功法/格子");
        Assert.EndsWith("价值：" + enemy.功法.攻击力 * 1000000L, Text("首页/物品详情/介绍"));
    }

    [Fact]
    public void A_talisman_without_a_weapon_is_used_again_in_the_next_round()
    {
        NewGame(0);
        Hero.血量上限 = Hero.血量 = 1000000000;
        Hero.战力 = 1;
        Player.消耗品入包(new 消耗品(2, 0, 0));
        角色 enemy = new 角色(0) { 战力 = 1, 功法 = null, 武器 = null };
        enemy.血量上限 = enemy.血量 = 1000000;
        Fight(enemy);
        Click("首页/战斗面板/操作/符咒", "首页/战斗面板/开始回合");
        long afterFirst = enemy.血量;
        Click("首页/战斗面板/开始回合");
        // With no weapon, the talisman chosen once must still hit in the second round, taking at
        // least 100 health.
        Assert.True(afterFirst - enemy.血量 >= 100);
    }

    [Fact]
    public void A_technique_chance_builds_up_month_by_month_until_a_layer_is_gained()
    {
        NewGame(0);
        功法 technique = new 功法(4, 3);
        Hero.功法 = technique;
        Click("首页/游戏首页/市场");
        for (int month = 0; month < 6; month++)
        {
            (int chance, int growth, int layers) = (technique.当前突破概率, technique.每月增长突破概率, technique.当前层数);
            Click("首页/市场面板/刷新按钮面板/刷新");
            // Each month the chance grows by 每月增长突破概率 unless a layer is gained, when it resets to
            // 0; e.g. chance 10 with growth 5 becomes 15.
            Assert.Equal(technique.当前层数 == layers ? chance + growth : 0, technique.当前突破概率);
        }
    }

    [Fact]
    public void Defeat_offers_a_revive_by_ad_or_a_restart_that_buries_the_character()
    {
        NewGame(0);
        // Power 1000000 beats a hero at 1 health. The yellow button revives to full health; the
        // blue one deletes the save, shows the slots and records one past life.
        角色 Strong() => new 角色(2) { 战力 = 1000000 };
        Hero.血量 = 1;
        Fight(Strong());
        PlayRounds();
        Assert.Equal("失败", Text("首页/战斗面板/战斗结果面板/结果"));
        Click("首页/战斗面板/战斗结果面板/战斗结果按钮/黄色按钮(Clone)");
        Assert.Equal(Hero.血量上限, Hero.血量);
        Assert.False(Shown("首页/战斗面板"));

        Hero.血量 = 1;
        Fight(Strong());
        PlayRounds();
        Click("首页/战斗面板/战斗结果面板/战斗结果按钮/蓝色按钮(Clone)");
        Assert.False(File.Exists(SaveFile(0)));
        Assert.True(Shown("首页/存档"));
        Assert.Single(存档类.读取前世());
    }

    [Fact]
    public void Fleeing_fast_enough_succeeds()
    {
        NewGame(0);
        // Speed 1000000 makes the first flee succeed, closing the panel with 逃跑成功.
        Hero.速度 = 1000000;
        Fight(new 角色(0));
        Click("首页/战斗面板/操作/逃跑", "首页/战斗面板/开始回合");
        Assert.False(Shown("首页/战斗面板"));
        Assert.Equal("逃跑成功", Tips.Last());
    }
}
