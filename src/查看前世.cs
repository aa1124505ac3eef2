/*
 * Rebuilds the past-lives list on each open: it destroys the children of t, then instantiates one
 * 预制体 for each 已故角色 from 存档类.读取前世 and writes that character's stats into its first child's Text.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class 查看前世 : MonoBehaviour
{
    public Transform t;
    public GameObject 预制体;
    public void 打开前世页面()
    {
        gameObject.SetActive(true);
        初始化();
    }
    private void 初始化()
    {
        // The count is taken first; Destroy only takes effect at frame end, so indices stay valid
        // during the loop.
        int childCount = t.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Destroy(t.GetChild(i).gameObject);
        }

        List<已故角色> 已故角色列表 = 存档类.读取前世();
        int num = 已故角色列表.Count;
        for (int i = 0; i < num; i++)
        {
            已故角色 已故角色 = 已故角色列表[i];
            GameObject obj = Instantiate(预制体, t);
            obj.transform.GetChild(0).GetComponent<Text>().text = string.Format("{0}（{1}）\n战力：{2}\n速度：{3}\n血量：{4} / {5}\n灵力：{6} / {7}\n寿命：{8} / {9}\n武器：{10}\n功法：{11}\n灵石：{12}\n评分：{13}（{14}）"
                , 已故角色.名称, 已故角色.境界, 已故角色.战力, 已故角色.速度, 已故角色.血量, 已故角色.血上, 已故角色.灵, 已故角色.灵上, 已故角色.年, 已故角色.寿,
                已故角色.武器, 已故角色.功法, 已故角色.灵石, 已故角色.分, 已故角色.难度);
        }
    }
}
