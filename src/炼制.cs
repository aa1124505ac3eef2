/*
 * Runs the crafting panel: the player fills four slots with ore (weapon mode) or herbs (the other
 * mode) taken from sorted copies of the material bag, then crafts a weapon or a consumable.
 * Slotted materials are taken out of the bag when picked, and returned through 材料入包 whenever the
 * panel is reset or closed without crafting. The craft button appears only when all four slots are
 * filled, which 计算炼制概率 relies on because it reads every slot. A successful craft discards the four
 * materials, adds the result to a bag and saves.
 */
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using UnityEngine.UI;


public class 炼制 : MonoBehaviour {
    [SerializeField] private Transform[] 炼制材料;
    [SerializeField] private Text 炼制文本提示;
    [SerializeField] private Toggle 武器;
    [SerializeField] private GameObject 炼制背包面板;
    [SerializeField] private Transform 炼制背包容器;
    [SerializeField] private GameObject 材料预制体;
    [SerializeField] private GameObject 炼制结果面板;
    [SerializeField] private GameObject 炼制按钮;
    /// <summary>
    /// The four chosen materials, one per slot; a null entry is an empty slot.
    /// </summary>
    private 材料[] 材料数组 = new 材料[4];

    /// <summary>
    /// 0 selects ore and weapons, 1 selects herbs and consumables; it is compared against 材料.材料种类
    /// when listing the bag.
    /// </summary>
    private int 炼制类型; 
    private List<材料> 临时矿石背包;
    private List<材料> 临时药草背包;

    public void 打开炼制面板() {
        炼制类型 = 0;
        武器.isOn = true;
        gameObject.SetActive(true);
        炼制背包面板.SetActive(false);
        炼制结果面板.SetActive(false);
        判断炼制按钮显示();
        初始化炼制面板();
    }

    private void 初始化炼制面板() {
        临时矿石背包 = new List<材料>();
        临时药草背包 = new List<材料>();
        // The temporary lists hold the same objects as 材料背包, so later changes to 数量 affect the
        // player's bag.
        for (int i = 0, length = 单例模式<玩家>.单例.材料背包.Count; i < length; i++) {
            if (单例模式<玩家>.单例.材料背包[i].材料种类 == 0) {
                临时矿石背包.Add(单例模式<玩家>.单例.材料背包[i]);
            } else {
                临时药草背包.Add(单例模式<玩家>.单例.材料背包[i]);
            }
        }
        临时矿石背包.Sort((材料 x, 材料 y) => {
            return y.价值.CompareTo(x.价值);
        });
        临时药草背包.Sort((材料 x, 材料 y) => {
            return y.价值.CompareTo(x.价值);
        });
        // Returns any slotted material to the bag, then resets each slot to the grey frame.
        for (int i = 0; i < 4; i++) {
            if (材料数组[i] != null) {
                单例模式<玩家>.单例.材料入包(材料数组[i]);
                材料数组[i] = null;
            }
            // Copies the index so each listener opens its own slot instead of sharing the loop
            // variable. The listener reads 炼制类型 when clicked, not when bound.
            int 下标 = i;
            炼制材料[i].GetComponent<Image>().sprite = Resources.Load("素材/物品/道具框灰色", typeof(Sprite)) as Sprite ;
            炼制材料[i].GetChild(0).gameObject.SetActive(false);
            炼制材料[i].GetChild(1).gameObject.SetActive(false);
            炼制材料[i].GetComponent<Button>().onClick.RemoveAllListeners();
            炼制材料[i].GetComponent<Button>().onClick.AddListener(() => {
                打开背包(下标, 炼制类型 == 0 ? 临时矿石背包 : 临时药草背包);
            });
            材料数组[i] = null;
        }
    }
    public void 切换炼制类型() {
        炼制类型 = 武器.isOn ? 0 : 1;
        初始化炼制面板();
        判断炼制按钮显示();
    }

    public void 开始炼制() {
        // The item index comes from the summed 合成概率 arrays, and the quality index from the 合成结果
        // votes.
        int[] 物品概率 = 计算炼制概率(1);
        int[] 品质概率 = 计算炼制概率(0);
        int 物品概率名称 = 0;
        int 品质概率名称 = 0;
        int 物品概率随机 = UnityEngine.Random.Range(0, 100);
        int 物品概率累计 = 0;
        int 品质概率随机 = UnityEngine.Random.Range(0, 100);
        int 品质概率累计 = 0;
        int len1 = 物品概率.Length;
        int len2 = 品质概率.Length;
        // Rolls 0–99 against the running total. With slots [50, 25, 25, 0, 0] and a roll of 60,
        // the total reaches 75 at index 1. An index stays 0 if the totals never exceed the roll.
        for (int i = 0; i < len1; i++) {
            物品概率累计 += 物品概率[i];
            if (物品概率随机 < 物品概率累计) {
                物品概率名称 = i;break;
            }
        }
        for (int i = 0; i < len2; i++) {
            品质概率累计 += 品质概率[i];
            if (品质概率随机 < 品质概率累计) {
                品质概率名称 = i; break;
            }
        }
        if (炼制类型 == 0) {
            武器 w = new 武器(物品概率名称, 品质概率名称);       
            单例模式<玩家>.单例.武器背包.Add(w);
            显示炼制结果(w);
        } else {
            消耗品 x = new 消耗品(1, 物品概率名称, 品质概率名称);
            单例模式<玩家>.单例.消耗品背包.Add(x);
            显示炼制结果(x);
        }
        // The four materials are consumed rather than returned, so the next reset has nothing to
        // put back.
        材料数组 = new 材料[4];
    }
    private void 显示炼制结果(武器 w) {
        炼制结果面板.SetActive(true);
        炼制结果面板.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + w.底图 , typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(0).gameObject.SetActive(w.发光);
        炼制结果面板.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + w.发光图, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + w.图标, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "<size=28>"+ w.名称 + "</size>" +"\n攻击力：" + w.伤害加成 + "\n耐久：" + w.耐久度 + "/" + w.耐久度上限 + "\n韧性：" + w.韧性 +"\n价值："+ w.价值;
        存档类.存档(PlayerPrefs.GetString("存档"));
    }
    private void 显示炼制结果(消耗品 w) {
        炼制结果面板.SetActive(true);
        炼制结果面板.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + w.底图, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(0).gameObject.SetActive(w.发光);
        炼制结果面板.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + w.发光图, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + w.图标, typeof(Sprite)) as Sprite;
        炼制结果面板.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = "<size=28>" + w.名称 + "</size>" + "\n突破值：" + w.突破值 + "\n价值：" + w.价值;
        存档类.存档(PlayerPrefs.GetString("存档"));
    }

    public void 再次炼制方法() {
        炼制结果面板.SetActive(false);
        初始化炼制面板();
        判断炼制按钮显示();
    }


    /// <summary>
    /// With v == 0, each of the four materials adds 25 to the slot named by its 合成结果, so the total
    /// is 100. Otherwise the materials' 合成概率 arrays are added element-wise over 4 entries in herb
    /// mode or 5 in weapon mode. Every slot must be filled.
    /// </summary>
    private int[] 计算炼制概率(int v) {
        int[] 概率数组;
        int 材料长度 = 0;
        int 概率长度 = 0;
        if (v == 1 && 炼制类型 ==1) {
            材料长度 = 4;
            概率长度 = 4;
            概率数组 = new int[4] { 0, 0, 0, 0 };
        } else {
            材料长度 = 4;
            概率长度 = 5;
            概率数组 = new int[5] { 0, 0, 0, 0, 0 };
        }
        for (int i = 0; i < 材料长度; i++) {
            if (v == 0) {
                if (炼制类型 == 0) {
                    概率数组[材料数组[i].合成结果] += 25;
                } else {
                    概率数组[材料数组[i].合成结果] += 25;
                }
            } else {
                for (int y = 0; y < 概率长度; y++) {
                    if (炼制类型 == 0) {
                        概率数组[y] += 材料数组[i].合成概率[y];
                    } else {
                        概率数组[y] += 材料数组[i].合成概率[y];
                    }
                }
            } 
        }
        return 概率数组;
    }


    //打开炼制背包面板
    public void 打开背包(int v, List<材料> list) {
        炼制背包面板.SetActive(true);
        int length;
        {
            length = 炼制背包容器.childCount;
            for (int i = 0; i < length; i++) {
                // Destroy takes effect at the end of the frame, so old entries are gone before the
                // next redraw shows.
                UnityEngine.Object.Destroy(炼制背包容器.GetChild(i).gameObject);
            }
        }
        length = list.Count;
        list.Sort((材料 x, 材料 y) => {
            return y.价值.CompareTo(x.价值);
        });
        for (int i = 0; i < length; i++) {
            int 下标 = i;
            // Only entries of the current material kind with stock left get a button.
            if (list[下标].材料种类 == 炼制类型 && list[下标].数量 > 0) {
                GameObject go = UnityEngine.Object.Instantiate(材料预制体, 炼制背包容器);
                go.transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + list[下标].底图, typeof(Sprite)) as Sprite;
                go.transform.GetChild(0).GetChild(0).gameObject.SetActive(list[下标].发光);
                go.transform.GetChild(0).GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + list[下标].发光图, typeof(Sprite)) as Sprite;
                go.transform.GetChild(0).GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + list[下标].图标, typeof(Sprite)) as Sprite;
                go.transform.GetChild(0).GetChild(2).gameObject.SetActive(true);
                go.transform.GetChild(0).GetChild(2).GetComponent<Text>().text = list[下标].数量.ToString();
                go.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(() => {
                    //选中某件材料
                    if (材料数组[v] != null) {
                        单例模式<玩家>.单例.材料入包(材料数组[v]);
                    }
                    材料数组[v] = list[下标];
                    炼制材料[v].GetComponent<Image>().sprite = Resources.Load("素材/物品/" + list[下标].底图, typeof(Sprite)) as Sprite;
                    炼制材料[v].transform.GetChild(0).gameObject.SetActive(list[下标].发光);
                    炼制材料[v].transform.GetChild(1).gameObject.SetActive(true);
                    炼制材料[v].transform.GetChild(0).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + list[下标].发光图, typeof(Sprite)) as Sprite;
                    炼制材料[v].transform.GetChild(1).GetComponent<Image>().sprite = Resources.Load("素材/物品/" + list[下标].图标, typeof(Sprite)) as Sprite;
                    // Taking one unit lowers the shared count, and the entry leaves the temporary
                    // list once it is empty.
                    list[下标].数量--;
                    if (list[下标].数量 <= 0) {
                        list.Remove(list[下标]);
                    }
                    炼制背包面板.SetActive(false);
                    判断炼制按钮显示();
                });
            }
        }
    }

    private void 判断炼制按钮显示() {
        int counter = 0;
        for (int i = 0; i < 4; i++) {
            if (材料数组[i] != null) {
                counter++;
            }
        }
        // Crafting is offered only with all four slots filled.
        炼制按钮.SetActive(counter == 4);
    }

    /// <summary>
    /// Returns the slotted materials to the bag before hiding, so closing loses nothing.
    /// </summary>
    public void 关闭面板() {
        for (int i = 0; i < 4; i++) {
            if (材料数组[i] != null) {
                单例模式<玩家>.单例.材料入包(材料数组[i]);
                材料数组[i] = null;
            }
        }
        gameObject.SetActive(false);
    }
}
