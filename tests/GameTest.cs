using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The game's singletons live for the whole process, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test opens its own scene with its own save folder and a seeded Random, and clicks as a player would.</summary>
public abstract class GameTest
{
    protected readonly GameScene scene;

    protected GameTest()
    {
        Application.persistentDataPath = Directory.CreateTempSubdirectory("game").FullName + Path.DirectorySeparatorChar;
        UnityEngine.Random.InitState(7);
        scene = GameScene.Open();
    }

    protected static 玩家 Player => 玩家.单例;
    protected static 角色 Hero => 玩家.单例.玩家角色;
    protected static string SaveFile(int slot) => Application.persistentDataPath + $"ckxx{slot}.txt";

    protected void Click(params string[] paths)
    {
        foreach (string path in paths)
        {
            scene.Click(path);
            scene.Frame();
        }
    }

    /// <summary>Clicks the child of a container whose label (child 0's Text) reads so, as the buttons that scripts create are found.</summary>
    protected void ClickLabelled(string container, string label)
    {
        Transform parent = scene.Find(container).transform;
        int index = Enumerable.Range(0, parent.childCount).First(i => parent.GetChild(i).GetChild(0).GetComponent<Text>()?.text == label);
        Click(container + "/" + index);
    }

    protected string Text(string path) => scene.Find(path).GetComponent<Text>().text;
    protected bool Shown(string path) => scene.Find(path)?.activeInHierarchy == true;
    protected int Children(string path) => scene.Find(path).transform.childCount;

    protected string[] Tips
    {
        get
        {
            Transform tips = scene.Find("首页/提示框容器").transform;
            return Enumerable.Range(0, tips.childCount).Select(i => tips.GetChild(i).Find("Text").GetComponent<Text>().text).ToArray();
        }
    }

    protected void NewGame(int slot = 0) =>
        Click("首页/开始游戏", $"首页/存档/{slot}", "首页/选择难度页面/普通", "首页/选择天赋/开始游戏");

    /// <summary>Fills the four crafting slots, each with the first material that the picker offers.</summary>
    protected void FillCraftingSlots()
    {
        for (int slot = 0; slot < 4; slot++) Click($"首页/炼制/{slot}", "首页/炼制/炼制背包面板/炼制背包容器/0/图标框");
    }

    /// <summary>Draws the first card that can be drawn now.</summary>
    protected string DrawCard()
    {
        string card = Enumerable.Range(0, 10).Select(i => $"首页/游戏首页/卡池容器/{i}")
            .First(p => scene.Find(p + "/卡片内容").GetComponent<Image>().sprite.name == "素材/7");
        Click(card);
        return scene.Find(card + "/卡片内容").GetComponent<Image>().sprite.name;
    }
}
