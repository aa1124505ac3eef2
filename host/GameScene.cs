// Does Unity's part for the game's scripts: builds in code the objects that they look up (shared/scene.md),
// wires their serialized fields, binds the buttons that the scene binds, registers the prefabs, runs the
// player loop through the engine stand-in, prints what the screen shows and plays clicks by path.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GameScene
{
    /// <summary>
    /// Set only by Open; Find, Screen and the path checks in Click and Type all start from this
    /// object, which is named 首页, so every command path begins with that name.
    /// </summary>
    public GameObject Root { get; private set; }

    /// <summary>Builds and loads the scene, then runs its first frame.</summary>
    public static GameScene Open()
    {
        // Build must finish before PlayerLoop.Load is given the root, and Open runs one Frame
        // before returning, so the caller's first Screen comes after that frame.
        GameScene scene = new GameScene();
        scene.Root = Build();
        PlayerLoop.Load(scene.Root);
        scene.Frame();
        return scene;
    }

    /// <summary>
    /// Program calls this once after each command, so one typed command means one frame.
    /// </summary>
    public void Frame() => PlayerLoop.Frame();

    /// <summary>Finds an object by names from the root, or by a child's index where names repeat.</summary>
    public GameObject Find(string path)
    {
        // Surrounding spaces and slashes are dropped, so " /首页/存档/ " splits to ["首页", "存档"]; an
        // empty path splits to [""], which fails the root check below.
        string[] parts = path.Trim().Trim('/').Split('/');
        // A wrong first segment returns null rather than throwing; Click and Type turn that null
        // into their own error.
        if (parts[0] != Root.name) return null;
        Transform found = Root.transform;
        foreach (string part in parts.Skip(1))
        {
            // A segment is first looked up as a child name.
            Transform named = found.Find(part);
            // Only when no child has that name is the segment read as a child index, and it must
            // be in range. Example: 卡池容器 has ten children all named 卡片, so "首页/游戏首页/卡池容器/3" finds
            // no child named "3", parses 3 and takes the fourth card; "…/10" is out of range and
            // gives null.
            found = named ?? (int.TryParse(part, out int index) && index >= 0 && index < found.childCount ? found.GetChild(index) : null);
            // The first segment that matches nothing ends the walk with null.
            if (found == null) return null;
        }
        return found.gameObject;
    }

    /// <summary>Clicks an object as a player would: a button, a toggle or a pointer handler.</summary>
    public void Click(string path)
    {
        // These InvalidOperationExceptions come from GameScene, so Program's Run prints only their
        // message, not a stack trace.
        GameObject target = Find(path) ?? throw new InvalidOperationException("no such object: " + path);
        // activeInHierarchy is false for anything under a hidden panel, even when the object's own
        // flag is on, so buttons of an unopened panel cannot be clicked.
        if (!target.activeInHierarchy) throw new InvalidOperationException("not on screen: " + path);
        Selectable selectable = target.GetComponent<Selectable>();
        // A Selectable that is not interactable, such as a disabled Button, refuses the click
        // before any listener runs.
        if (selectable != null && !selectable.interactable) throw new InvalidOperationException("cannot be clicked: " + path);
        // A toggle in a group is always set on, so clicking the chosen option keeps it chosen; a
        // toggle with no group flips. Example: 冒险模式按钮 has no group and goes from on to off, while
        // the market's 购买 stays on.
        if (target.GetComponent<Toggle>() is Toggle toggle) toggle.isOn = toggle.group != null || !toggle.isOn;
        // The toggle change happens before onClick, and onClick before the pointer handlers, for
        // an object that has several of these.
        target.GetComponent<Button>()?.onClick.Invoke();
        // Each pointer handler gets a fresh PointerEventData, down handlers first and then up
        // handlers.
        foreach (IPointerDownHandler handler in target.GetComponents<IPointerDownHandler>()) handler.OnPointerDown(new PointerEventData());
        foreach (IPointerUpHandler handler in target.GetComponents<IPointerUpHandler>()) handler.OnPointerUp(new PointerEventData());
    }

    /// <summary>Types into an input field.</summary>
    public void Type(string path, string text)
    {
        // Fails with one message both when the path finds nothing and when the object has no
        // InputField.
        InputField field = Find(path)?.GetComponent<InputField>() ?? throw new InvalidOperationException("no input field: " + path);
        // The text is assigned in one step; nothing else here fires for the change.
        field.text = text;
    }

    /// <summary>What the screen shows: each active object's path with its text, button, toggle, slider or image.</summary>
    public string Screen()
    {
        // Collects one line per shown object, depth first from the root, in child order.
        StringBuilder screen = new StringBuilder();
        void Walk(Transform node, string path)
        {
            // Returning here skips the whole subtree, so an inactive panel hides its children even
            // though the check uses activeSelf.
            if (!node.gameObject.activeSelf) return;
            List<string> shown = new List<string>();
            // Empty labels are left out, and line breaks become " / " so each object stays on one
            // output line; "a\nb" prints as "a / b" in quotes.
            if (node.GetComponent<Text>() is Text text && text.text != "") shown.Add("\"" + text.text.Replace("\n", " / ") + "\"");
            if (node.GetComponent<InputField>() is InputField input) shown.Add("input \"" + input.text + "\"");
            if (node.GetComponent<Button>() is Button button) shown.Add(button.interactable ? "button" : "button, disabled");
            if (node.GetComponent<Toggle>() is Toggle toggle) shown.Add(toggle.isOn ? "toggle on" : "toggle off");
            if (node.GetComponent<Slider>() is Slider slider) shown.Add("slider " + slider.value + "/" + slider.maxValue);
            // An Image counts only when a sprite is set, so the plain Images that Press adds print
            // nothing.
            if (node.GetComponent<Image>()?.sprite is Sprite sprite) shown.Add("image " + sprite.name);
            // An object with none of these parts prints no line of its own, but its children are
            // still walked; a shown line looks like "首页/开始游戏: button".
            if (shown.Count > 0) screen.AppendLine(path + ": " + string.Join("; ", shown));
            for (int i = 0; i < node.childCount; i++)
            {
                Transform child = node.GetChild(i);
                // A child's index replaces its name only when two or more siblings share that
                // name, which matches Find, so any printed path can be typed back as a command.
                // Example: the three 存档位 under 存档 print as 首页/存档/0 to 首页/存档/2, while 删档页面 keeps
                // its name.
                bool repeated = Enumerable.Range(0, node.childCount).Count(j => node.GetChild(j).name == child.name) > 1;
                Walk(child, path + "/" + (repeated ? i.ToString() : child.name));
            }
        }
        // The root's own path is just its name, so every printed path starts with 首页.
        Walk(Root.transform, Root.name);
        return screen.ToString();
    }

    static GameObject Build()
    {
        // Every panel hangs under this root object, and the 首页 component is added to it last, once
        // all the parts it refers to exist.
        GameObject root = Node(null, "首页");
        Transform r = root.transform;

        // Objects built with a null parent sit outside the root, so Find and Screen never reach
        // them; they serve as templates that scripts copy.
        GameObject tipBar = Node(null, "提示条");
        tipBar.AddComponent<黑条>();
        Label(tipBar.transform, "Text");
        // Each colour button is Image plus Button with its Text as child 0, which is the child
        // 物品详情 reads when it relabels its copies; Press adds only components, so the label stays
        // first.
        foreach (string colour in new[] { "蓝色按钮", "黄色按钮", "红色按钮" })
        {
            GameObject prefab = Node(null, colour);
            Press(prefab.transform, null);
            Label(prefab.transform, "Text");
            // The key matches the path that 物品详情 passes to Resources.Load for this colour.
            Resources.Prefabs["预制体/" + colour] = prefab;
        }
        GameObject itemSlot = ItemSlot("背包_物品栏");
        // This template is registered under a 预制体/ key, unlike the bag's own item-slot template
        // wired in BuildBag.
        Resources.Prefabs["预制体/背包_物品栏"] = itemSlot;

        // These four buttons start with no listener; their targets are bound at the end of Build,
        // after saves, past and menu exist.
        Button startGame = Press(Node(r, "开始游戏").transform, null);
        Button pastLives = Press(Node(r, "查看前世").transform, null);
        Button joinGroup = Press(Node(r, "一键加群").transform, null);
        Button quitGame = Press(Node(r, "退出游戏").transform, null);
        // One 广告脚本 serves the talent rewards, 看广告拿钱, 再活十年, the item detail panel and the battle
        // panel.
        广告脚本 ads = Node(r, "广告脚本").AddComponent<广告脚本>();

        // 存档: three slots and the delete dialog; the difficulty page sits beside it.
        GameObject savePanel = Node(r, "存档", false);
        存档 saves = savePanel.AddComponent<存档>();
        // The three slots share one name, so their paths use indexes 0 to 2; each slot is a button
        // with a Text label and its own 删档 button inside.
        for (int i = 0; i < 3; i++)
        {
            GameObject slot = Node(savePanel.transform, "存档位");
            Press(slot.transform, null);
            Label(slot.transform, "Text");
            Press(Node(slot.transform, "删档").transform, null);
            saves.存档位[i] = slot.transform;
        }
        // Starts hidden; 确定 hands over to saves.确认删档, while 取消 only hides the page again.
        GameObject deletePage = Node(savePanel.transform, "删档页面", false);
        Button(deletePage, "确定", saves.确认删档);
        Button(deletePage, "取消", () => deletePage.SetActive(false));
        saves.删档页面 = deletePage.transform;
        // The difficulty page is a sibling of 存档 under the root, not inside it, and its three
        // buttons pass 0, 1 and 2 to 选择难度.
        GameObject difficultyPage = Node(r, "选择难度页面", false);
        Button(difficultyPage, "简单", () => saves.选择难度(0));
        Button(difficultyPage, "普通", () => saves.选择难度(1));
        Button(difficultyPage, "困难", () => saves.选择难度(2));
        saves.选择难度页面 = difficultyPage;

        // 选择天赋: the new character, nine talents, the naming panel and the ad rewards.
        GameObject talentPage = Node(r, "选择天赋", false);
        选择天赋 talents = talentPage.AddComponent<选择天赋>();
        saves.选择天赋脚本 = talents;
        // Each name becomes both the child's name and the field it is wired to, so a name that is
        // not a field of 选择天赋 makes Wire throw while the scene is built.
        Labels(talents, talentPage, "名称", "战力", "速度", "血量", "蓝量", "寿命");
        Bars(talents, talentPage, "血条", "蓝条");
        GameObject talentBox = Node(talentPage.transform, "天赋容器");
        // Nine talents share the name 天赋, so commands reach them as 天赋容器/0 to 天赋容器/8.
        for (int i = 0; i < 9; i++)
        {
            GameObject talent = Node(talentBox.transform, "天赋");
            Press(talent.transform, null);
            Label(talent.transform, "Text");
        }
        Wire(talents, "天赋容器", talentBox.transform);
        GameObject namingPanel = Node(talentPage.transform, "命名面板");
        // The field sits four levels down, so the command to type a name is
        // 首页/选择天赋/命名面板/内容/输入框/玩家输入名称=text.
        GameObject inputBox = Node(Node(namingPanel.transform, "内容").transform, "输入框");
        Wire(talents, "玩家输入名称", Node(inputBox.transform, "玩家输入名称").AddComponent<InputField>());
        Button(namingPanel, "确定", talents.确定名称);
        Button(talentPage, "刷新天赋", () => talents.刷新天赋(0));
        Button(talentPage, "开始游戏", talents.开始游戏);
        string[] adRewards = { "基础属性拉满", "战力加50", "血量上限加500", "速度加30", "寿命加100年", "黄金加10000" };
        for (int i = 0; i < adRewards.Length; i++)
        {
            // Copying i gives each lambda its own value; capturing i itself would make every
            // button pass 6, the loop's final value. These buttons pass 0 to 5, while 看广告拿钱 and
            // 再活十年 pass 6 and 7.
            int type = i;
            Button(talentPage, adRewards[i], () => ads.播放广告(type));
        }

        // 游戏首页: the character, the card pool and the ways to the other panels.
        GameObject homePage = Node(r, "游戏首页", false);
        游戏首页 home = homePage.AddComponent<游戏首页>();
        saves.游戏首页脚本 = home;
        // A public field, so it is set directly instead of through Wire.
        home.休息按钮可点击 = true;
        Wire(talents, "游戏首页脚本", home);
        Labels(home, homePage, "当前境界", "每日增加修为", "当前经验", "玩家名称", "玩家战力", "玩家速度", "玩家血量", "玩家灵力",
            "玩家寿命", "玩家黄金", "所在地图文本");
        Bars(home, homePage, "修为条", "玩家血量图", "玩家灵力图");
        // The label starts with the text 冒险模式, so it prints on the first screen.
        Wire(home, "冒险模式文本", Label(homePage.transform, "冒险模式文本", "冒险模式"));
        Toggle adventure = Node(homePage.transform, "冒险模式按钮").AddComponent<Toggle>();
        // The toggle has no group, so each click flips it, and the listener calls 切换冒险模式 whatever
        // the new value is.
        adventure.onValueChanged.AddListener(_ => home.切换冒险模式());
        Wire(home, "冒险模式按钮", adventure);
        GameObject pool = Node(homePage.transform, "卡池容器");
        for (int i = 0; i < 10; i++)
        {
            GameObject card = Node(pool.transform, "卡片");
            卡片 cardScript = card.AddComponent<卡片>();
            // The card's Button runs 点击卡片 on its own 卡片 component, so each of the ten cards
            // answers for itself.
            Press(card.transform, cardScript.点击卡片);
            Animator animator = card.AddComponent<Animator>();
            // Two names are registered under each of the two keys on every card's Animator.
            animator.events["卡牌翻转"] = new[] { "确定卡牌颜色", "卡牌翻转结束" };
            animator.events["恢复默认状态"] = new[] { "重置卡牌", "重置卡牌结束" };
            Node(card.transform, "卡片内容").AddComponent<Image>();
            // The effect starts hidden and holds an Image and a 卡牌特效 component.
            GameObject effect = Node(card.transform, "卡片效果", false);
            effect.AddComponent<Image>();
            effect.AddComponent<卡牌特效>();
        }
        Wire(home, "卡池容器", pool.transform);
        GameObject oddsPanel = Node(homePage.transform, "抽卡概率面板", false);
        GameObject oddsTexts = Node(oddsPanel.transform, "抽卡概率文本容器");
        // Seven 概率 entries, each with a Text child, addressed by index because their names repeat.
        for (int i = 0; i < 7; i++) Label(Node(oddsTexts.transform, "概率").transform, "Text");
        Wire(home, "抽卡概率文本容器", oddsTexts.transform);
        Button(oddsPanel, "关闭", () => oddsPanel.SetActive(false));
        // The panel is shown first, then 点开抽卡概率面板 runs on 游戏首页.
        Button(homePage, "抽卡概率", () => { oddsPanel.SetActive(true); home.点开抽卡概率面板(); });
        Button(homePage, "休息", home.休息);
        Button(homePage, "回首页", home.回首页);
        Button(homePage, "看广告拿钱", () => ads.播放广告(6));

        // Each helper builds one panel and returns its script, so the home page's buttons can call
        // that panel's opening method.
        突破境界 breakthrough = BuildBreakthrough(r);
        // The 突破按钮 Button itself is also wired into 游戏首页.
        Wire(home, "突破按钮", Button(homePage, "突破按钮", breakthrough.打开突破面));
        地图 map = BuildMap(r);
        Button(homePage, "地图", map.打开地图);
        市场面板 market = BuildMarket(r);
        Button(homePage, "市场", market.打开市场面板);
        背包 bag = BuildBag(r);
        Button(homePage, "背包", bag.打开背包);
        炼制 crafting = BuildCrafting(r);
        Button(homePage, "炼制", crafting.打开炼制面板);
        // The battle panel gets no home-page button; 游戏首页 reaches it only through this field.
        Wire(home, "战斗", BuildBattle(r, ads));

        GameObject detailPanel = Node(r, "物品详情", false);
        物品详情 detail = detailPanel.AddComponent<物品详情>();
        Pictures(detail, detailPanel, "底图", "发光", "图标");
        Labels(detail, detailPanel, "介绍");
        Wire(detail, "按钮容器", Node(detailPanel.transform, "按钮容器").transform);
        Wire(detail, "广告", ads);
        Button(detailPanel, "关闭", () => detailPanel.SetActive(false));
        // The detail panel is a root child shared by every caller that holds this reference.
        Wire(home, "物品详情", detail);

        GameObject oldAge = Node(r, "年事已高", false);
        年事已高 oldAgeScript = oldAge.AddComponent<年事已高>();
        Label(Node(Node(oldAge.transform, "面板").transform, "内容").transform, "评语");
        Button(oldAge, "埋了吧", oldAgeScript.埋了吧);
        Button(oldAge, "再活十年", () => ads.播放广告(7));
        // The old-age panel's 埋了吧 button calls its own script, while 再活十年 goes to the ad script
        // with 7.
        Wire(home, "年事已高脚本", oldAgeScript);

        GameObject pastPage = Node(r, "前世页面", false);
        查看前世 past = pastPage.AddComponent<查看前世>();
        // t and 预制体 are public fields, so they are assigned directly; 预制体 is a template outside
        // the root with a Text child.
        past.t = Node(pastPage.transform, "t").transform;
        past.预制体 = Node(null, "前世");
        Label(past.预制体.transform, "Text");
        Button(pastPage, "关闭", () => pastPage.SetActive(false));

        首页 menu = root.AddComponent<首页>();
        // 提示框容器 is an empty root child passed to 首页 as a container.
        Wire(menu, "提示框容器", Node(r, "提示框容器").transform);
        Wire(menu, "提示条", tipBar);
        // Binding happens last because 存档, 查看前世 and 首页 are only created above.
        startGame.onClick.AddListener(saves.初始化选择存档面板);
        pastLives.onClick.AddListener(past.打开前世页面);
        joinGroup.onClick.AddListener(menu.一键加群);
        quitGame.onClick.AddListener(menu.退游戏);
        return root;
    }

    static 战斗面板 BuildBattle(Transform r, 广告脚本 ads)
    {
        GameObject panel = Node(r, "战斗面板", false);
        战斗面板 battle = panel.AddComponent<战斗面板>();
        // All six action toggles share this group, and the first one created starts on.
        ToggleGroup group = Node(panel.transform, "操作").AddComponent<ToggleGroup>();
        string[] actions = { "普通攻击", "功法", "符咒", "武器", "逃跑", "换装" };
        // The array keeps the order of actions, from 普通攻击 at index 0 to 换装 at index 5.
        Wire(battle, "玩家可选操作按钮数组", actions.Select(a => Switch(group.transform, a, group, null)).ToArray());
        Button(panel, "开始回合", battle.回合开始);
        Labels(battle, panel, "回合文本");
        // Both sides get the same layout; field names join the side and a suffix, such as 敌人文本 or
        // 玩家装备, and child names join the side and a part, such as 敌人名称.
        foreach (string side in new[] { "敌人", "玩家" })
        {
            Transform s = Node(panel.transform, side).transform;
            Wire(battle, side + "文本", new[] { "名称", "战力", "速度", "血量", "灵力" }.Select(n => Label(s, side + n)).ToArray());
            Wire(battle, side + "红蓝", new[] { "血条", "蓝条" }.Select(n => Bar(s, side + n)).ToArray());
            Wire(battle, side + "装备", new[] { "武器", "功法", "灵石" }.Select(n => Slot(s, side + n)).ToArray());
            foreach (string colour in new[] { "红色", "绿色" })
            {
                RectTransform strip = (RectTransform)Node(s, side + colour + "血条").transform;
                // Each strip is given a size of 200 by 20 before the script reads it.
                strip.sizeDelta = new Vector2(200, 20);
                Wire(battle, side + colour + "血条", strip);
            }
        }
        // The hint template sits outside the root, so it never shows on Screen.
        GameObject hint = Node(null, "战斗提示文本");
        hint.AddComponent<Text>();
        Wire(battle, "战斗提示文本", hint);
        Wire(battle, "广告", ads);
        GameObject result = Node(panel.transform, "战斗结果面板", false);
        Wire(battle, "战斗结果面板", result);
        // The result array holds 结果 at index 0 and 说明 at index 1.
        Wire(battle, "战斗结果", new[] { Label(result.transform, "结果"), Label(result.transform, "说明") });
        Wire(battle, "战斗结果按钮", Node(result.transform, "战斗结果按钮").transform);
        return battle;
    }

    static 地图 BuildMap(Transform r)
    {
        GameObject panel = Node(r, "地图", false);
        地图 map = panel.AddComponent<地图>();
        Wire(map, "地图容器", Node(panel.transform, "地图容器").transform);
        // A template outside the root, with Image, Button and a Text child.
        GameObject mapButton = Node(null, "地图按钮");
        Press(mapButton.transform, null);
        Label(mapButton.transform, "Text");
        Wire(map, "地图按钮", mapButton);
        Wire(map, "明黄按钮", Resources.Load("素材/明黄按钮", typeof(Sprite)));
        Wire(map, "暗黄按钮", Resources.Load("素材/暗黄按钮", typeof(Sprite)));
        GameObject speedPanel = Node(panel.transform, "提示速度面板", false);
        GameObject box = Node(speedPanel.transform, "面板");
        Node(box.transform, "标题");
        GameObject content = Node(box.transform, "内容");
        Label(content.transform, "Text");
        // This button gets no listener, so clicking it runs nothing from here.
        Button(content, "确定", null);
        Wire(map, "提示速度面板", speedPanel);
        Button(panel, "关闭", () => panel.SetActive(false));
        return map;
    }

    static 市场面板 BuildMarket(Transform r)
    {
        GameObject panel = Node(r, "市场面板", false);
        市场面板 market = panel.AddComponent<市场面板>();
        ToggleGroup trade = Node(panel.transform, "购售").AddComponent<ToggleGroup>();
        // The 购买 toggle is created first and starts on, and both toggles call 购售开关 when they
        // change.
        foreach (string name in new[] { "购买", "出售" }) Wire(market, name, Switch(trade.transform, name, trade, market.购售开关));
        ToggleGroup kinds = Node(panel.transform, "商品类型").AddComponent<ToggleGroup>();
        // The four goods kinds form a second group with 武器 on at start, each calling 商品类型开关.
        foreach (string name in new[] { "武器", "消耗品", "材料", "功法" }) Wire(market, name, Switch(kinds.transform, name, kinds, market.商品类型开关));
        Wire(market, "交易面板", Node(panel.transform, "交易面板", false));
        Labels(market, panel, "剩余黄金");
        Wire(market, "市场商品容器", Node(panel.transform, "市场商品容器").transform);
        GameObject refresh = Node(panel.transform, "刷新按钮面板");
        Button(refresh, "刷新", market.刷新商品);
        Wire(market, "刷新按钮面板", refresh);
        GameObject goods = Node(null, "市场商品");
        Icon(goods.transform);
        Label(goods.transform, "介绍");
        // The goods template carries its own 购买 button with a Text child that reads 购买.
        Label(Press(Node(goods.transform, "购买").transform, null).transform, "Text", "购买");
        Wire(market, "市场商品", goods);
        Button(panel, "关闭", () => panel.SetActive(false));
        return market;
    }

    static 背包 BuildBag(Transform r)
    {
        GameObject panel = Node(r, "背包", false);
        背包 bag = panel.AddComponent<背包>();
        Wire(bag, "背包_装备栏_容器", Node(panel.transform, "背包_装备栏_容器").transform);
        Wire(bag, "背包_物品栏_容器", Node(panel.transform, "背包_物品栏_容器").transform);
        ToggleGroup kinds = Node(panel.transform, "背包_分类").AddComponent<ToggleGroup>();
        // The array follows the order 武器, 消耗品, 材料, 功法, and 武器 starts on.
        Wire(bag, "背包_分类_数组", new[] { "武器", "消耗品", "材料", "功法" }.Select(n => Switch(kinds.transform, n, kinds, bag.商品类型开关)).ToArray());
        GameObject equipped = Node(null, "装备栏");
        Icon(equipped.transform);
        Label(equipped.transform, "Text");
        // The 持续时间 Image starts hidden inside the equipped-slot template.
        Node(equipped.transform, "持续时间", false).AddComponent<Image>();
        Wire(bag, "装备栏_预制体", equipped);
        // A separate template from the 预制体/背包_物品栏 one registered in Build, with the same inner
        // layout.
        Wire(bag, "物品栏_预制体", ItemSlot("物品栏"));
        Button(panel, "关闭", () => panel.SetActive(false));
        return bag;
    }

    static 炼制 BuildCrafting(Transform r)
    {
        GameObject panel = Node(r, "炼制", false);
        炼制 crafting = panel.AddComponent<炼制>();
        // Four frames share the name 炼制材料, so they are reached by index and wired as an array in
        // creation order.
        Wire(crafting, "炼制材料", Enumerable.Range(0, 4).Select(_ => Icon(panel.transform, "炼制材料").transform).ToArray());
        Labels(crafting, panel, "炼制文本提示");
        ToggleGroup kinds = Node(panel.transform, "炼制类型").AddComponent<ToggleGroup>();
        Wire(crafting, "武器", Switch(kinds.transform, "武器", kinds, crafting.切换炼制类型));
        // 丹药 shares the group and the listener with 武器 but is not wired to any field.
        Switch(kinds.transform, "丹药", kinds, crafting.切换炼制类型);
        GameObject bagPanel = Node(panel.transform, "炼制背包面板", false);
        Wire(crafting, "炼制背包面板", bagPanel);
        Wire(crafting, "炼制背包容器", Node(bagPanel.transform, "炼制背包容器").transform);
        Wire(crafting, "材料预制体", ItemSlot("材料"));
        GameObject resultPanel = Node(panel.transform, "炼制结果面板", false);
        // The result icon is a plain Image frame with no Button, and its 介绍 label hangs under it.
        Label(Icon(resultPanel.transform, "结果", false).transform, "介绍");
        Button(resultPanel, "再次炼制", crafting.再次炼制方法);
        Wire(crafting, "炼制结果面板", resultPanel);
        Wire(crafting, "炼制按钮", Button(panel, "炼制按钮", crafting.开始炼制).gameObject);
        Button(panel, "关闭", crafting.关闭面板);
        return crafting;
    }

    static 突破境界 BuildBreakthrough(Transform r)
    {
        GameObject panel = Node(r, "突破境界", false);
        突破境界 breakthrough = panel.AddComponent<突破境界>();
        Labels(breakthrough, panel, "突破概率文本");
        Wire(breakthrough, "丹药容器", Node(panel.transform, "丹药容器").transform);
        Wire(breakthrough, "使用丹药按钮", Button(panel, "使用丹药按钮", breakthrough.使用丹药));
        Button(panel, "开始突破", breakthrough.开始突破);
        Button(panel, "关闭", () => panel.SetActive(false));
        GameObject resultPanel = Node(panel.transform, "突破结果面板", false);
        Text title = Label(resultPanel.transform, "标题");
        string[][] rows = { new[] { "血量上限", "灵力上限" }, new[] { "战斗力", "速度" }, new[] { "寿命" }, new[] { "损失修为" } };
        // One group object per row, named 属性0 to 属性3, in row order.
        GameObject[] groups = rows.Select((_, i) => Node(resultPanel.transform, "属性" + i)).ToArray();
        // The text array starts with the title and then follows the rows: 标题, 血量上限, 灵力上限, 战斗力, 速度,
        // 寿命, 损失修为, seven in all.
        Text[] texts = new[] { title }.Concat(rows.SelectMany((names, i) => names.Select(n => Label(groups[i].transform, n)))).ToArray();
        Wire(breakthrough, "突破结果相关属性", groups);
        Wire(breakthrough, "突破结果相关文本", texts);
        Button(resultPanel, "确定", () => resultPanel.SetActive(false));
        Wire(breakthrough, "突破结果面板", resultPanel);
        return breakthrough;
    }

    static GameObject Node(Transform parent, string name, bool active = true)
    {
        GameObject node = new GameObject(name);
        // A null parent leaves the object outside the root.
        node.transform.SetParent(parent);
        // Panels passed false start hidden, and so does everything beneath them.
        node.SetActive(active);
        return node;
    }

    static Text Label(Transform parent, string name, string text = "")
    {
        Text label = Node(parent, name).AddComponent<Text>();
        // The default empty text keeps the label out of Screen until a script writes to it.
        label.text = text;
        return label;
    }

    static Button Press(Transform node, UnityAction onClick)
    {
        // The Image is added before the Button on the same object, and no child is added, so a
        // label added next becomes child 0.
        node.gameObject.AddComponent<Image>();
        Button button = node.gameObject.AddComponent<Button>();
        // A null onClick is allowed for buttons whose listeners are bound later or not at all.
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    static Button Button(GameObject parent, string name, UnityAction onClick) => Press(Node(parent.transform, name).transform, onClick);

    static Toggle Switch(Transform parent, string name, ToggleGroup group, UnityAction onChanged)
    {
        Toggle toggle = Node(parent, name).AddComponent<Toggle>();
        toggle.group = group;
        // The toggle is already parented to the group's object, so a child count of 1 means it is
        // the first one there; only that one starts on. This depends on every caller passing
        // group.transform as the parent.
        toggle.isOn = group.transform.childCount == 1;
        // The listener is added after isOn is set, so the starting value is never reported, and
        // the wrapper drops the bool because these targets take no argument.
        if (onChanged != null) toggle.onValueChanged.AddListener(_ => onChanged());
        return toggle;
    }

    static Slider Bar(Transform parent, string name)
    {
        GameObject bar = Node(parent, name);
        // Slider child objects and a Text label are created before the Slider component is added.
        foreach (string part in new[] { "Background", "Fill Area", "Handle Slide Area" }) Node(bar.transform, part);
        Label(bar.transform, "Text");
        return bar.AddComponent<Slider>();
    }

    /// <summary>An item frame: Image + Button with a glow and an icon, and optionally a count.</summary>
    static GameObject Icon(Transform parent, string name = "图标框", bool button = true)
    {
        GameObject frame = Node(parent, name);
        // With button false the frame gets only an Image, so it is not a Selectable and Click
        // skips the interactable check.
        if (button) Press(frame.transform, null); else frame.AddComponent<Image>();
        Node(frame.transform, "发光").AddComponent<Image>();
        Node(frame.transform, "图标").AddComponent<Image>();
        return frame;
    }

    static GameObject ItemSlot(string name)
    {
        GameObject slot = Node(null, name);
        GameObject frame = Icon(slot.transform);
        // The count label starts hidden inside the frame, giving slot → 图标框 → 发光, 图标, 数量.
        Node(frame.transform, "数量", false).AddComponent<Text>();
        return slot;
    }

    static Transform Slot(Transform parent, string name)
    {
        GameObject slot = Node(parent, name);
        // The frame inside each equipment slot is named 格子 instead of 图标框.
        Icon(slot.transform, "格子");
        return slot.transform;
    }

    static void Labels(Component script, GameObject parent, params string[] names)
    {
        // The name is used twice, as the child's name and as the field's name.
        foreach (string name in names) Wire(script, name, Label(parent.transform, name));
    }

    static void Bars(Component script, GameObject parent, params string[] names)
    {
        foreach (string name in names) Wire(script, name, Bar(parent.transform, name));
    }

    static void Pictures(Component script, GameObject parent, params string[] names)
    {
        // Each picture is a child holding an Image, wired to the field of the same name.
        foreach (string name in names) Wire(script, name, Node(parent.transform, name).AddComponent<Image>());
    }

    /// <summary>Sets a serialized field, as Unity's inspector does.</summary>
    static void Wire(object script, string field, object value)
    {
        // Finds public and non-public instance fields, so [SerializeField] private fields can be
        // set; private fields declared only on a base class are not found.
        FieldInfo info = script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?? throw new MissingFieldException(script.GetType().Name, field);
        // SetValue throws when the value's type does not fit the field, such as a Button given to
        // a GameObject field.
        info.SetValue(script, value);
    }
}
