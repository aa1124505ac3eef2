/*
 * Builds the three-slot save menu: each slot checks for ckxx{i}.txt under the persistent data path
 * and wires its buttons to load, start a new game, or delete. Every button first stores its slot
 * path in PlayerPrefs "存档", which 存档类 then reads to load, save and delete. A new game goes through
 * the difficulty page, then 选择难度, then the talent page.
 */
using UnityEngine;
using UnityEngine.UI;
using System.IO; //用于处理存储数据硬盘文件上输入输出的引用

public class 存档 : MonoBehaviour
{
    public Transform[] 存档位 = new Transform[3];
    public Transform 删档页面;
    public GameObject 选择难度页面;
    public 选择天赋 选择天赋脚本;
    public 游戏首页 游戏首页脚本;

    private void Start()
    {
        // Registers this menu on the 数据 singleton so other scripts can reach it.
        单例模式<数据>.单例.存档脚本 = this;
    }
    public void 初始化选择存档面板()
    {
        gameObject.SetActive(true);
        检测三个存档位();
    }
    /// <summary>
    /// 检测三个存档位情况，并更新页面显示
    /// </summary>
    private void 检测三个存档位()
    {
        for (int i = 0; i < 3; i++)
        {
            更新存档状态(存档位[i],
                File.Exists(Application.persistentDataPath + string.Format("ckxx{0}.txt", i)),
                Application.persistentDataPath + string.Format("ckxx{0}.txt", i));
        }
    }
    /// <summary>
    /// 更新存档页面显示
    /// </summary>
    /// <param name="存档位置">需要更新的存档位置</param>
    /// <param name="有存档">是否有存档</param>
    private void 更新存档状态(Transform 存档位置,bool 有存档,string 路径)
    {
        Button 存档按钮 = 存档位置.GetComponent<Button>();
        Button 删除存档按钮 = 存档位置.Find("删档").GetComponent<Button>();
        // Listeners are cleared first because this runs again after each deletion; without the
        // clear, handlers would pile up.
        存档按钮.onClick.RemoveAllListeners();
        删除存档按钮.onClick.RemoveAllListeners();
        删除存档按钮.gameObject.SetActive(有存档);
        if (有存档)
        {
            // Occupied slots show fixed literal values, not data read from the file.
            存档位置.Find("Text").GetComponent<Text>().text = string.Format("{0}年{1}个月{2}天\n评分：{3}(倍数：{4})", 2021,9,24,100, 0.5);
            存档按钮.onClick.AddListener(()=> { PlayerPrefs.SetString("存档", 路径); 读取存档(true); });
            删除存档按钮.onClick.AddListener(()=> { PlayerPrefs.SetString("存档", 路径); 删档面板(); });
        }
        else
        {
            存档位置.Find("Text").GetComponent<Text>().text = "新游戏";
            存档按钮.onClick.AddListener(() => { PlayerPrefs.SetString("存档", 路径); 读取存档(false); });
        }
    }
    private void 读取存档(bool 读档)
    {
        gameObject.SetActive(false);
        if(读档)
        {
            存档类.读档(PlayerPrefs.GetString("存档"));
            游戏首页脚本.更新游戏首页场景();
        }
        else
        {
            选择难度页面.SetActive(true);
        }
    }
    private void 删档面板()
    {
        删档页面.gameObject.SetActive(true);
    }
    public void 确认删档()
    {
        存档类.删档(PlayerPrefs.GetString("存档"));
        单例模式<数据>.单例.首页脚本.提示("存档已删除");
        删档页面.gameObject.SetActive(false);
        // Rescans the slots so the deleted one switches back to 新游戏.
        检测三个存档位();
    }
    public void 选择难度(int 难度)
    {
        单例模式<玩家>.单例.难度 = 难度;
        选择难度页面.SetActive(false);
        选择天赋脚本.初始化天赋页面();
    }
}
