/*
 * Spins the card effect by −5 degrees around z every frame once 开始特效 runs, except for types 1 and
 * 3, wrapping past −360 back to 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class 卡牌特效 : MonoBehaviour
{
    public int 卡牌类型;
    public bool 开始;
    float z轴;
    // Update is called once per frame
    void Update()
    {
        if (开始 && 卡牌类型!=1 &&卡牌类型!=3)
        {
            transform.eulerAngles = new Vector3(0, 0, z轴);
            z轴 -= 5;
            if (z轴 < -360)
            {
                z轴 = 0;
            }
        }
    }
    public void 开始特效(int v)
    {
        卡牌类型 = v;
        z轴 = -5;
        开始 = true;
    }
}
