using UnityEngine;
public class 黑条 : MonoBehaviour
{
    float 存在时间;
    // Start is called before the first frame update
    void Start()
    {
        存在时间 = 0;
    }

    // Update is called once per frame
    void Update()
    {
        if(存在时间 < 2)
        {
            存在时间 += Time.deltaTime;
        }
        else
        {
            Destroy(gameObject);
        }
    }
}
