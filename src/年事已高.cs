/*
 * Shows an end-of-life panel with the difficulty name and score, then either deletes the current
 * save or raises 寿命 so play continues.
 */
using UnityEngine;
using UnityEngine.UI;

public class 年事已高 : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        单例模式<数据>.单例.年事已高脚本 = this;
        
    }
    public void 打开面板()
    {
        gameObject.SetActive(true);
        transform.Find("面板/内容/评语").GetComponent<Text>().text = string.Format("你的寿元已经耗尽\n你选择的游戏难度是（{0}）\n这一世共获得评分：{1}", 单例模式<玩家>.单例.难度名称,单例模式<玩家>.单例.评分);
    }
    public void 埋了吧()
    {
        gameObject.SetActive(false);
        单例模式<数据>.单例.游戏首页脚本.gameObject.SetActive(false);
        存档类.删档(PlayerPrefs.GetString("存档"));
        存档类.更新已故列表();
    }
    public void 再活十年()
	{
        // Sets lifespan to the current age plus 120; for example, age 80 gives 200.
        单例模式<玩家>.单例.玩家角色._寿命= 单例模式<玩家>.单例.玩家角色._年龄+120;
        单例模式<数据>.单例.游戏首页脚本.更新年龄UI();
        gameObject.SetActive(false);
    }
}
