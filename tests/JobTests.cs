/*
 * Drives each player-facing job by clicking paths under 首页, then checks the singleton state
 * (玩家.单例, its 玩家角色 and 数据.单例) and the texts, visibility and child counts of the UI. Each test
 * inherits GameTest, so it starts with an empty temporary save folder and Random seeded with 7,
 * which makes draws, talents and market rolls repeat from run to run. Most tests begin with
 * NewGame, which clicks start, a slot, normal difficulty and the talent page's start button. Some
 * then write fields on Player or Hero directly to reach a case quickly before clicking again.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One short test for each job of shared/jobs.md, played through the host's scene.</summary>
public class JobTests : GameTest
{
    /// <summary>
    /// Runs before any click, so it checks what opening the scene already loaded: the table sizes
    /// in 数据.单例, an empty past-lives list and a visible start button.
    /// </summary>
    [Fact]
    public void Start_reads_the_five_tables_and_the_past_lives()
    {
        Assert.Equal(58, 数据.单例.天赋词典.Count);
        Assert.Equal(9, 数据.单例.抽卡概率列表.Count);
        Assert.Equal(18, 数据.单例.突破相关列表.Count);
        Assert.Equal(8, 数据.单例.材料列表.Count);
        // GetLength(0) because the market rules are a two-dimensional array; only the first
        // dimension is checked.
        Assert.Equal(9, 数据.单例.市场功法生成规则.GetLength(0));
        // Empty because the base constructor gave this test a newly created temporary folder, so
        // no past lives were saved yet.
        Assert.Empty(数据.单例.已故角色列表);
        Assert.True(Shown("首页/开始游戏"));
    }

    [Fact]
    public void Save_slots_show_new_game_or_a_saved_game_with_delete()
    {
        // Slot 1 gets a game and slot 0 does not, so one slot page shows both states side by side.
        NewGame(1);
        // Going back to the menu and reopening the slot page makes it rebuild its labels from the
        // files now on disk.
        Click("首页/游戏首页/回首页", "首页/开始游戏");
        Assert.Equal("新游戏", Text("首页/存档/0/Text"));
        Assert.False(Shown("首页/存档/0/删档"));
        Assert.NotEqual("新游戏", Text("首页/存档/1/Text"));
        Assert.True(Shown("首页/存档/1/删档"));
    }

    [Fact]
    public void New_game_opens_the_talent_page_with_a_new_character()
    {
        // Stops on the talent page before its start button, and checks that choosing 困难 stores
        // difficulty 2 on the player.
        Click("首页/开始游戏", "首页/存档/2", "首页/选择难度页面/困难");
        Assert.True(Shown("首页/选择天赋"));
        Assert.False(Shown("首页/选择难度页面"));
        Assert.Equal(2, Player.难度);
        // The label names the character created when the difficulty was chosen, behind the 姓名：
        // prefix.
        Assert.Equal("姓名：" + Hero.名称, Text("首页/选择天赋/名称"));
    }

    [Fact]
    public void Talents_add_and_take_back_their_bonus_up_to_four_and_refresh_rolls_anew()
    {
        Click("首页/开始游戏", "首页/存档/0", "首页/选择难度页面/普通");
        // Joins every field a talent might change into one string, so a single comparison covers
        // them all; _寿命 is read rather than 寿命.
        Func<string> stats = () => $"{Hero.血量上限} {Hero.灵力上限} {Player.黄金} {Hero.速度} {Hero.战力} {Hero._寿命}";
        string before = stats();
        Click("首页/选择天赋/天赋容器/0");
        Assert.NotEqual(before, stats());
        // A second click on the same talent must restore every value exactly, so choosing is a
        // toggle and taking back undoes its bonus.
        Click("首页/选择天赋/天赋容器/0");
        Assert.Equal(before, stats());

        Click("首页/选择天赋/天赋容器/0", "首页/选择天赋/天赋容器/1", "首页/选择天赋/天赋容器/2", "首页/选择天赋/天赋容器/3");
        string four = stats();
        // Four picks reach the limit; the fifth is refused with a tip and changes nothing.
        Click("首页/选择天赋/天赋容器/4");
        Assert.Equal("可选天赋已满", Tips.Last());
        Assert.Equal(four, stats());

        角色 first = Hero;
        Click("首页/选择天赋/刷新天赋");
        // Refresh replaces the character object itself, so NotSame compares references, and the
        // name label must follow the new one.
        Assert.NotSame(first, Hero);
        Assert.Equal("姓名：" + Hero.名称, Text("首页/选择天赋/名称"));
    }

    [Fact]
    public void Name_is_set_and_an_empty_one_is_refused()
    {
        // Confirming while the input box is still empty must show a tip and leave the naming panel
        // open.
        Click("首页/开始游戏", "首页/存档/0", "首页/选择难度页面/普通", "首页/选择天赋/命名面板/确定");
        Assert.Equal("请输入您的名称", Tips.Last());
        Assert.True(Shown("首页/选择天赋/命名面板"));

        // scene.Type sets the input field's text as if typed, before the second confirm.
        scene.Type("首页/选择天赋/命名面板/内容/输入框/玩家输入名称", "张三");
        Click("首页/选择天赋/命名面板/确定");
        Assert.Equal("姓名：张三", Text("首页/选择天赋/名称"));
        Assert.False(Shown("首页/选择天赋/命名面板"));
    }

    [Fact]
    public void Begin_shows_the_home_screen_and_writes_the_save()
    {
        NewGame(0);
        Assert.True(Shown("首页/游戏首页"));
        Assert.False(Shown("首页/选择天赋"));
        // The home screen shows the name with the realm in brackets and the starting map, and the
        // slot's file exists right after starting.
        Assert.Equal($"姓名：{Hero.名称}(筑基期)", Text("首页/游戏首页/玩家名称"));
        Assert.Equal("凡间六州", Text("首页/游戏首页/所在地图文本"));
        Assert.True(File.Exists(SaveFile(0)));
    }

    [Fact]
    public void Load_brings_back_the_saved_character_gold_and_bags()
    {
        NewGame(0);
        string name = Hero.名称;
        // Written directly after the game began; returning to the menu then saves them into slot
        // 0's file.
        Player.黄金 = 123;
        Player.武器背包.Add(new 武器(1, 1));
        Player.材料入包(数据.单例.矿石列表[0], 3);
        Click("首页/游戏首页/回首页");

        // Resetting the player and swapping in a new 角色(100) wipes memory, so anything that
        // matches after loading can only come from the file.
        Player.初始化玩家属性();
        Player.玩家角色 = new 角色(100);
        Click("首页/开始游戏", "首页/存档/0");
        Assert.True(Shown("首页/游戏首页"));
        Assert.Equal(name, Hero.名称);
        Assert.Equal("黄金：123", Text("首页/游戏首页/玩家黄金"));
        // The weapon added as new 武器(1, 1) comes back named 下品名器, and the three ores come back as
        // one stack of 3.
        Assert.Equal("下品名器", Assert.Single(Player.武器背包).名称);
        Assert.Equal(3, Assert.Single(Player.材料背包).数量);
    }

    [Fact]
    public void Delete_removes_the_save_and_the_slot_reads_new_game()
    {
        NewGame(0);
        // The delete button only opens a confirmation page; the file goes away only after 确定.
        Click("首页/游戏首页/回首页", "首页/开始游戏", "首页/存档/0/删档");
        Assert.True(Shown("首页/存档/删档页面"));
        Click("首页/存档/删档页面/确定");
        Assert.Equal("存档已删除", Tips.Last());
        Assert.False(File.Exists(SaveFile(0)));
        Assert.Equal("新游戏", Text("首页/存档/0/Text"));
        Assert.False(Shown("首页/存档/删档页面"));
    }

    [Fact]
    public void Drawing_a_card_shows_its_colour_passes_a_month_and_rewards_or_fights()
    {
        NewGame(0);
        // DrawCard clicks the first face-down card (sprite 素材/7) and returns the sprite it shows
        // afterwards.
        string colour = DrawCard();
        Assert.Matches("^素材/[0-6]$", colour);
        // Drawing passes a month; the travel test expects this same age after a one-month trip.
        Assert.Equal(182, Hero._年龄);
        // Colours 0 to 2 open a battle; the rest end with a reward tip or a nothing-drawn tip.
        if (colour == "素材/0" || colour == "素材/1" || colour == "素材/2") Assert.True(Shown("首页/战斗面板"));
        else Assert.Matches("^(获得|什么也没抽到)", Tips.Last());

        // Card 0 was the first face-down card on a fresh board, so it is the one just drawn;
        // clicking it again must not pass another month.
        Click("首页/游戏首页/卡池容器/0");
        Assert.Equal(182, Hero._年龄);
    }

    [Fact]
    public void Odds_panel_fills_the_seven_texts()
    {
        NewGame(0);
        Click("首页/游戏首页/抽卡概率");
        Assert.True(Shown("首页/游戏首页/抽卡概率面板"));
        // Each text starts with one colour's odds and then its description; entries 0, 4 and 6 are
        // sampled.
        Assert.StartsWith("抽中概率：0.01\n超多", Text("首页/游戏首页/抽卡概率面板/抽卡概率文本容器/0/Text"));
        Assert.StartsWith("抽中概率：0.2\n遭遇较弱", Text("首页/游戏首页/抽卡概率面板/抽卡概率文本容器/4/Text"));
        Assert.StartsWith("抽中概率：0.02\n遭遇恐怖", Text("首页/游戏首页/抽卡概率面板/抽卡概率文本容器/6/Text"));
    }

    [Fact]
    public void Adventure_mode_doubles_cards_0_1_4_and_5_and_turns_back()
    {
        NewGame(0);
        // Copied so the comparison keeps the values from before the toggle, whatever the toggle
        // does to the array it reads.
        float[] plain = Player.玩家抽卡.抽卡概率.ToArray();
        Click("首页/游戏首页/冒险模式按钮");
        Assert.Equal("黄红灰黑卡出现概率翻倍", Tips.Last());
        float[] doubled = Player.玩家抽卡.抽卡概率;
        foreach (int card in new[] { 0, 1, 4, 5 }) Assert.Equal(plain[card] * 2, doubled[card]);
        foreach (int card in new[] { 2, 3 }) Assert.Equal(plain[card], doubled[card]);
        // Cards 0, 1, 4 and 5 double and 2 and 3 stay, yet the sum stays 1 to four decimals, so
        // the unchecked entries must take up the difference.
        Assert.Equal(1f, doubled.Sum(), 4);

        Click("首页/游戏首页/冒险模式按钮");
        Assert.Equal("黄红灰黑卡恢复原概率", Tips.Last());
        // Exact float equality, so switching back must give the original values, not doubled
        // values halved again.
        Assert.Equal(plain, Player.玩家抽卡.抽卡概率);
    }

    [Fact]
    public void Battle_drawn_from_a_card_spends_lingli_on_a_technique_and_ends_in_victory()
    {
        NewGame(0);
        // Huge health keeps the hero alive however long the fight lasts, and 100 lingli pays for
        // the technique at least once.
        Hero.血量上限 = Hero.血量 = 1000000000;
        Hero.灵力上限 = Hero.灵力 = 100;
        Hero.功法 = new 功法(0, 0);
        // Reseeding with 1 makes the first draw a 素材/2 card, which opens a battle; with a
        // technique and no weapon, only the technique button shows.
        UnityEngine.Random.InitState(1);
        Assert.Equal("素材/2", DrawCard());
        Assert.True(Shown("首页/战斗面板/操作/功法"));
        Assert.False(Shown("首页/战斗面板/操作/武器"));

        Click("首页/战斗面板/操作/功法", "首页/战斗面板/开始回合");
        // One round with the technique chosen takes its 消耗 from lingli, and the blue bar shows
        // what remains over the cap of 100.
        Assert.Equal(100 - Hero.功法.消耗, Hero.灵力);
        Assert.Equal($"{Hero.灵力}/100", Text("首页/战斗面板/玩家/玩家蓝条/Text"));
        // Raised only after the first round so the lingli check is unaffected; the loop plays at
        // most ten rounds and stops once the result panel shows.
        Hero.战力 = 1000000;
        for (int round = 0; round < 10 && !Shown("首页/战斗面板/战斗结果面板"); round++) Click("首页/战斗面板/开始回合");
        Assert.Equal("胜利", Text("首页/战斗面板/战斗结果面板/结果"));
        Assert.True(Player.黄金 > 0);
        // The result buttons are made at runtime, hence the (Clone) name; on victory the yellow
        // one closes the battle panel.
        Click("首页/战斗面板/战斗结果面板/战斗结果按钮/黄色按钮(Clone)");
        Assert.False(Shown("首页/战斗面板"));
    }

    [Fact]
    public void Rest_passes_a_month_recovers_a_tenth_turns_the_cards_back_and_saves()
    {
        NewGame(0);
        Hero.血量 = 1;
        Hero.灵力上限 = 100;
        Hero.灵力 = 50;
        // The save is removed first, so its existence afterwards proves that resting writes it.
        File.Delete(SaveFile(0));
        long age = Hero._年龄;
        Click("首页/游戏首页/休息");
        Assert.Equal(age + 1, Hero._年龄);
        // Health gains a tenth of its cap by integer division, and lingli goes from 50 to 60 with
        // a cap of 100.
        Assert.Equal(1 + Hero.血量上限 / 10, Hero.血量);
        Assert.Equal(60, Hero.灵力);
        Assert.Equal("你的血量和灵力有所恢复", Tips.Last());
        Assert.True(File.Exists(SaveFile(0)));
        // After a draw, a second rest must turn all ten cards face-down again.
        DrawCard();
        Click("首页/游戏首页/休息");
        Assert.All(Enumerable.Range(0, 10), i => Assert.Equal("素材/7", scene.Find($"首页/游戏首页/卡池容器/{i}/卡片内容").GetComponent<UnityEngine.UI.Image>().sprite.name));
    }

    [Fact]
    public void Travel_takes_its_time_and_the_odds_follow_the_map()
    {
        NewGame(0);
        // Speed 3600 makes the trip to map 1 take 0年1月, so the age moves by one month as after a
        // draw.
        Hero.速度 = 3600;
        Click("首页/游戏首页/地图", "首页/地图/地图容器/1");
        Assert.Equal("你现在的速度是3600\n去往地图极西修真界需要0年1月", Text("首页/地图/提示速度面板/面板/内容/Text"));
        Click("首页/地图/提示速度面板/面板/内容/确定");
        Assert.Equal(182, Hero._年龄);
        Assert.Equal(1, Player.所在地图);
        Assert.Equal("极西修真界", Text("首页/游戏首页/所在地图文本"));
        // Card 0's odds switch to the value for the new map.
        Assert.Equal(0.025f, Player.玩家抽卡.抽卡概率[0]);
        Assert.False(Shown("首页/地图"));
    }

    [Fact]
    public void Market_buys_refuses_without_gold_sells_switches_and_refreshes()
    {
        NewGame(0);
        Click("首页/游戏首页/市场");
        Assert.Equal(10, Children("首页/市场面板/市场商品容器"));
        Player.黄金 = 0;
        // With no gold the purchase is refused with a tip and the bag stays empty.
        Click("首页/市场面板/市场商品容器/0/购买");
        Assert.Equal("钱不够", Tips.Last());
        Assert.Empty(Player.武器背包);

        Player.黄金 = 1000000;
        // Reference kept so the bag item can be checked to be this very object, and the list then
        // shows nine goods.
        武器 first = Player.市场武器列表[0];
        Click("首页/市场面板/市场商品容器/0/购买");
        Assert.Equal(1000000 - first.价值, Player.黄金);
        Assert.Same(first, Assert.Single(Player.武器背包));
        Assert.Equal(9, Children("首页/市场面板/市场商品容器"));

        Click("首页/市场面板/购售/出售");
        Assert.Equal("出售", Text("首页/市场面板/市场商品容器/0/购买/Text"));
        Click("首页/市场面板/市场商品容器/0/购买");
        // Selling pays back a fifth of the value rounded down, e.g. value 1234 returns
        // FloorToInt(246.8) = 246.
        Assert.Equal(1000000 - first.价值 + Mathf.FloorToInt(first.价值 * 0.2f), Player.黄金);
        Assert.Empty(Player.武器背包);

        Click("首页/市场面板/购售/购买", "首页/市场面板/商品类型/消耗品");
        Assert.Contains("售价", Text("首页/市场面板/市场商品容器/0/介绍"));
        // Consumables show their name on the first line of the description and a price below.
        Assert.Equal(Player.市场消耗品列表[0].名称, Text("首页/市场面板/市场商品容器/0/介绍").Split('\n')[0]);
        var before = Player.市场消耗品列表.ToList();
        long age = Hero._年龄;
        Click("首页/市场面板/刷新按钮面板/刷新");
        Assert.Equal(10, Player.市场消耗品列表.Count);
        // A refresh rolls ten new consumables sharing none with the old list under default
        // equality, and passes one month.
        Assert.Empty(Player.市场消耗品列表.Intersect(before));
        Assert.Equal(age + 1, Hero._年龄);
    }

    [Fact]
    public void Bag_equips_takes_off_repairs_and_discards_a_weapon()
    {
        NewGame(0);
        // The new weapon is at full durability, so 瑕疵修理 is refused with a tip.
        武器 weapon = new 武器(0, 0);
        Player.武器背包.Add(weapon);
        Player.黄金 = 1000000;
        Click("首页/游戏首页/背包", "首页/背包/背包_物品栏_容器/0/图标框");
        Assert.StartsWith(weapon.名称, Text("首页/物品详情/介绍"));
        // The detail page's buttons are made by script, so they are found by label rather than by
        // index.
        ClickLabelled("首页/物品详情/按钮容器", "瑕疵修理");
        Assert.Equal("当前武器耐久已满", Tips.Last());

        ClickLabelled("首页/物品详情/按钮容器", "装备");
        // Equipping moves the weapon from the bag into the hero's slot and updates the power text
        // and the equipment label.
        Assert.Same(weapon, Hero.武器);
        Assert.Empty(Player.武器背包);
        Assert.Equal("战斗力：" + Hero.战力, Text("首页/游戏首页/玩家战力"));
        Assert.Equal(weapon.名称, Text("首页/背包/背包_装备栏_容器/0/Text"));

        // 卸下 returns it to the bag; then 丢弃 removes it, leaving the bag container with no
        // children.
        Click("首页/背包/背包_装备栏_容器/0/图标框");
        ClickLabelled("首页/物品详情/按钮容器", "卸下");
        Assert.Null(Hero.武器);
        Assert.Same(weapon, Assert.Single(Player.武器背包));

        Click("首页/背包/背包_物品栏_容器/0/图标框");
        ClickLabelled("首页/物品详情/按钮容器", "丢弃");
        Assert.Empty(Player.武器背包);
        Assert.Equal(0, Children("首页/背包/背包_物品栏_容器"));
    }

    [Fact]
    public void Crafting_turns_four_ores_into_a_weapon_and_closing_gives_materials_back()
    {
        NewGame(0);
        Player.材料入包(数据.单例.矿石列表[0], 6);
        Click("首页/游戏首页/炼制");
        FillCraftingSlots();
        // Six ores; filling four slots takes one each and leaves two.
        Assert.Equal(2, Player.材料背包[0].数量);
        Click("首页/炼制/炼制按钮");
        Assert.True(Shown("首页/炼制/炼制结果面板"));
        // The result text opens with a size tag and the name of the single crafted weapon.
        Assert.StartsWith("<size=28>" + Assert.Single(Player.武器背包).名称, Text("首页/炼制/炼制结果面板/结果/介绍"));

        Click("首页/炼制/炼制结果面板/再次炼制");
        Assert.False(Shown("首页/炼制/炼制结果面板"));
        // After 再次炼制, one material placed in slot 0 is taken from the stack, and closing the page
        // gives it back.
        long held = Player.材料背包[0].数量;
        Click("首页/炼制/0", "首页/炼制/炼制背包面板/炼制背包容器/0/图标框");
        Assert.Equal(held - 1, Player.材料背包[0].数量);
        Click("首页/炼制/关闭");
        Assert.Equal(held, Player.材料背包[0].数量);
    }

    [Fact]
    public void Breakthrough_with_a_pill_raises_the_realm_and_spends_xiuwei()
    {
        NewGame(0);
        Player.当前修为 = 150;
        Player.消耗品入包(new 消耗品(1, 1, 0));
        // Called because xiuwei was written directly, not through play, so the home screen picks
        // up the new value.
        数据.单例.游戏首页脚本.更新玩家修为();
        long hp = Hero.血量上限;
        Click("首页/游戏首页/突破按钮", "首页/突破境界/丹药容器/0/图标框");
        ClickLabelled("首页/物品详情/按钮容器", "使用");
        Assert.Empty(Player.消耗品背包);
        Assert.StartsWith("成功率：", Text("首页/突破境界/突破概率文本"));
        Click("首页/突破境界/开始突破");
        Assert.Equal("突破成功", Text("首页/突破境界/突破结果面板/标题"));
        Assert.Equal(1, Hero.小境界);
        // Success raises the minor realm to 1, spends 100 of the 150 xiuwei and raises max health.
        Assert.Equal(50, Player.当前修为);
        Assert.True(Hero.血量上限 > hp);
        Assert.Equal("筑基期二阶", Text("首页/游戏首页/当前境界"));
    }

    [Fact]
    public void An_equipped_spirit_stone_adds_xiuwei_each_month_until_it_runs_out()
    {
        NewGame(0);
        Player.消耗品入包(new 消耗品(0, 0, 0));
        // 消耗品(0,0,0) is equipped from the consumables tab; the home screen then shows +10/月.
        Click("首页/游戏首页/背包", "首页/背包/背包_分类/消耗品", "首页/背包/背包_物品栏_容器/0/图标框");
        ClickLabelled("首页/物品详情/按钮容器", "装备");
        Assert.Equal("+10/月", Text("首页/游戏首页/每日增加修为"));
        Click("首页/背包/关闭", "首页/游戏首页/市场");
        // Each market refresh passes a month and adds 10, so after month n the total is 10n; after
        // twelve the stone is gone and a thirteenth month leaves 120.
        for (int month = 1; month <= 12; month++)
        {
            Click("首页/市场面板/刷新按钮面板/刷新");
            Assert.Equal(10 * month, Player.当前修为);
        }
        Assert.Null(Hero.灵石);
        Click("首页/市场面板/刷新按钮面板/刷新");
        Assert.Equal(120, Player.当前修为);
    }

    [Fact]
    public void Past_the_lifespan_the_old_age_panel_opens_and_burying_records_a_past_life()
    {
        NewGame(0);
        // Lifespan equal to the current age means the next month, here from a market refresh, goes
        // past it and opens the old-age panel.
        Hero._寿命 = Hero._年龄;
        Click("首页/游戏首页/市场", "首页/市场面板/刷新按钮面板/刷新");
        Assert.True(Shown("首页/年事已高"));
        Assert.StartsWith("你的寿元已经耗尽", Text("首页/年事已高/面板/内容/评语"));

        // 埋了吧 leaves the home screen, deletes the slot's save and records this character as the
        // only past life.
        Click("首页/年事已高/埋了吧");
        Assert.False(Shown("首页/游戏首页"));
        Assert.False(File.Exists(SaveFile(0)));
        Assert.Equal(Hero.名称, Assert.Single(存档类.读取前世()).名称);
    }

    [Fact]
    public void Living_ten_more_years_sets_the_lifespan_to_age_plus_120_months()
    {
        NewGame(0);
        Hero._寿命 = Hero._年龄;
        Click("首页/游戏首页/市场", "首页/市场面板/刷新按钮面板/刷新", "首页/年事已高/再活十年");
        // Lifespan and age are counted in months, so ten years is 120, and the label shows them
        // through 年龄 and 寿命.
        Assert.Equal(Hero._年龄 + 120, Hero._寿命);
        Assert.False(Shown("首页/年事已高"));
        Assert.Equal($"寿命：{Hero.年龄}/{Hero.寿命}", Text("首页/游戏首页/玩家寿命"));
    }

    [Fact]
    public void Past_lives_lists_each_recorded_life()
    {
        NewGame(0);
        Hero.名称 = "前世甲";
        // Records the current character directly without dying, so the past-lives page lists an
        // entry opening with its name and realm.
        存档类.更新已故列表();
        Click("首页/查看前世");
        Assert.True(Shown("首页/前世页面"));
        Assert.StartsWith("前世甲（筑基期）", Text("首页/前世页面/t/前世(Clone)/Text"));
    }

    [Fact]
    public void Rewarded_ads_give_their_rewards()
    {
        Click("首页/开始游戏", "首页/存档/0", "首页/选择难度页面/普通");
        var before = (Hero.战力, Hero.血量上限, Hero.速度, Hero._寿命, Player.黄金);
        // Each ad button adds its reward at once, with 100 years as 1200 months, and adds its own
        // tip in this order.
        Click("首页/选择天赋/战力加50", "首页/选择天赋/血量上限加500", "首页/选择天赋/速度加30", "首页/选择天赋/寿命加100年", "首页/选择天赋/黄金加10000");
        Assert.Equal((before.战力 + 50, before.血量上限 + 500, before.速度 + 30, before._寿命 + 1200, before.黄金 + 10000),
            (Hero.战力, Hero.血量上限, Hero.速度, Hero._寿命, Player.黄金));
        Assert.Equal(new[] { "战力属性+50", "血量上限+500", "速度属性+30", "寿命+100年", "获得黄金10000两" }, Tips.TakeLast(5));
        // 基础属性拉满 then sets health to 100/100, power 10, speed 20 and lifespan 1212 months,
        // replacing the earlier bonuses.
        Click("首页/选择天赋/基础属性拉满");
        Assert.Equal(("100/100", 10L, 20L, 1212L), (Text("首页/选择天赋/血量"), Hero.战力, Hero.速度, Hero._寿命));
        // The 10000 gold carried into the game plus the home screen's ad button make 20000.
        Click("首页/选择天赋/开始游戏", "首页/游戏首页/看广告拿钱");
        Assert.Equal("黄金：20000", Text("首页/游戏首页/玩家黄金"));
    }

    [Fact]
    public void Back_to_the_menu_saves_and_hides_the_home_screen()
    {
        NewGame(0);
        Player.黄金 = 77;
        Click("首页/游戏首页/回首页");
        Assert.False(Shown("首页/游戏首页"));
        // Gold is cleared in memory, so reading slot 0 must bring back the 77 that going to the
        // menu saved.
        Player.黄金 = 0;
        存档类.读档(SaveFile(0));
        Assert.Equal(77, Player.黄金);
    }

    [Fact]
    public void Menu_opens_the_group_url_and_quits()
    {
        // The URL request shows up as an OpenURL line in console output, so Console is redirected;
        // the writer and handler are restored in finally so later tests see them unchanged.
        StringWriter output = new StringWriter();
        TextWriter console = Console.Out;
        Console.SetOut(output);
        bool quit = false;
        Action onQuit = () => quit = true;
        // Subscribing to Application.quitting shows whether 退出游戏 asks the application to quit.
        Application.quitting += onQuit;
        try
        {
            Click("首页/一键加群", "首页/退出游戏");
        }
        finally
        {
            Console.SetOut(console);
            Application.quitting -= onQuit;
        }
        Assert.Contains("OpenURL: mqqopensdkapi://bizAgent/qm/qr?url=", output.ToString());
        Assert.True(quit);
    }
}
