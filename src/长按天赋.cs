/*
 * Lets a talent button respond to both taps and holds. A press shorter than half a second toggles
 * the talent in the character's talent list, which is capped at three. Holding longer opens the
 * description panel. Update builds up hold time while the button is pressed, and OnPointerUp
 * decides between tap and hold and then resets the timer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class 长按天赋 : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
{
    public 天赋 t;
    private Transform tr;
    private Image 天赋背景;
    private Text 文字;
    private GameObject 天赋介绍面板;
    private Text 天赋介绍文本;
    private Color c;
    private bool 选择;
    private bool 长按状态;
    private float 长按时间;
    void Awake()
    {
        tr = transform;
        选择 = false;
        天赋背景 = tr.GetComponent<Image>();
        文字 = tr.Find("Text").GetComponent<Text>();
        // The panel and its text are found by fixed paths two levels up, so the hierarchy must
        // match these names.
        天赋介绍面板 = tr.parent.parent.Find("天赋介绍").gameObject;
        天赋介绍文本 = tr.parent.parent.Find("天赋介绍/介绍/Text").GetComponent<Text>();
        长按状态 = false;
        长按时间 = 0f;
    }
    void Update()
    {
        if (长按状态)
        {
            长按时间 += Time.deltaTime;
            // Once past the threshold, the panel is set again on every frame until the button is
            // released.
            if (长按时间 > 0.5f)
            {
                _长按天赋();
            }
        }
    }
    public void 更新天赋(天赋 tf)
    {
        // Swapping in a new talent first drops the old one from the character's list and shrinks
        // the button back to normal.
        if (t != null && 玩家.单例.玩家角色.天赋.Contains(t.编号))
        {
            玩家.单例.玩家角色.天赋.Remove(t.编号);
            选择 = false;
            tr.localScale = new Vector2(1, 1);
        }
        t = tf;
        ColorUtility.TryParseHtmlString(t.色号, out c);
        天赋背景.color = c;
        文字.text = string.Format("<color='{0}'>{1}</color>", t.文字色号, t.名称);
    }
    private void 点击天赋()
    {
        if (选择)
        {
            玩家.单例.玩家角色.天赋.Remove(t.编号);
            选择 = false;
            tr.localScale = new Vector2(1, 1);
            数据.单例.选择天赋脚本.刷新属性();
        }
        else
        {
            // The cap of three here is separate from the four-pick limit in 选择天赋.刷新天赋.
            if (玩家.单例.玩家角色.天赋.Count < 3)
            {
                玩家.单例.玩家角色.天赋.Add(t.编号);
                选择 = true;
                tr.localScale = new Vector2(1.2f, 1.2f);
                数据.单例.选择天赋脚本.刷新属性();
            }
            else
            {
                print("请先舍弃一个天赋!");
            }
        }
    }
    private void _长按天赋()
    {
        天赋介绍面板.SetActive(true);
        天赋介绍文本.text = t.介绍;
    }
    public void OnPointerDown(PointerEventData eventData)
    {
        长按状态 = true;
    }
    public void OnPointerUp(PointerEventData eventData)
    {
        // A hold that has already shown the description does not also toggle the talent.
        if (长按时间 <= 0.5f)
        {
            点击天赋();
        }
        长按状态 = false;
        长按时间 = 0f;
    }
}
