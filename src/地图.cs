/*
 * Builds the map screen with one button per map name, shown dim and disabled for the player's
 * current map. Clicking another map opens a prompt with the travel time at the player's speed.
 * Confirming it ages the player, moves them, refreshes the buttons, the player panel and the draw
 * pool, then closes both panels.
 */
using UnityEngine;
using UnityEngine.UI;

public class 地图 : MonoBehaviour
{
	//地图按钮容器
	[SerializeField] Transform 地图容器;

	//按钮预制件
	[SerializeField] GameObject 地图按钮;
	//按钮设为另外明暗两种颜色
	[SerializeField] Sprite 明黄按钮;
	[SerializeField] Sprite 暗黄按钮;

	//速度面板
	[SerializeField] GameObject 提示速度面板;

	//打开地图
	public void 打开地图()
	{
		gameObject.SetActive(true);
		//速度面板先关掉
		提示速度面板.SetActive(false);

		更新地图按钮();
	}

	//更新地图按钮
	void 更新地图按钮()
	{
		//按钮销毁
		for (int i = 0; i < 地图容器.childCount; i++)
		{
			// Unity's Destroy takes effect at the end of the frame, so childCount stays the same
			// while this loop runs.
			Destroy(地图容器.GetChild(i).gameObject);
		}

        //生成地图按钮
        for (int i = 0; i < 单例模式<数据>.单例.地图名称.Length; i++)
		{
			//下标定义
			int 地图下标 = i;

			//实例化按钮
			GameObject 按钮 = Instantiate(地图按钮, 地图容器);
			//读取地图名称
			按钮.transform.GetChild(0).GetComponent<Text>().text = 单例模式<数据>.单例.地图名称[i];

			//如果是所在地图，设为另外一种颜色，并尝试移动到玩家所在地图的逻辑不成立
			按钮.GetComponent<Image>().sprite = 单例模式<玩家>.单例.所在地图 == i ? 暗黄按钮 : 明黄按钮;
			// The player's own map cannot be chosen as a destination.
			按钮.GetComponent<Button>().interactable = !(单例模式<玩家>.单例.所在地图 == i );

			//按钮点击
			按钮.GetComponent<Button>().onClick.AddListener(() =>
			{
				//读取时间
				int 时间 = Mathf.FloorToInt(单例模式<数据>.单例.前往地图消耗时间[地图下标] * 100 /单例模式<玩家>.单例.玩家角色.速度);

				//年份
				int 年份 = Mathf.FloorToInt(时间 / 12);

				//月份
				int 月份 = 时间 % 12;

				//提示速度面板打开
				提示速度面板.SetActive(true);

				//文本框改变
				提示速度面板.transform.GetChild(0).GetChild(1).GetChild(0).GetComponent<Text>().text = string.Format("你现在的速度是{0}\n去往地图{1}需要{2}年{3}月",单例模式<玩家>.单例.玩家角色.速度,单例模式<数据>.单例.地图名称[地图下标],年份,月份);

				//提示速度确定
				提示速度面板.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<Button>().onClick.RemoveAllListeners();
				// Earlier confirm handlers were cleared just above, so only the most recently
				// clicked map is travelled to. For example, a cost of 6 at speed 50 gives 12
				// months, shown as 1 year 0 months.
				提示速度面板.transform.GetChild(0).GetChild(1).GetChild(1).GetComponent<Button>().onClick.AddListener(() =>
				{
					// The elapsed time is passed in months.
					单例模式<数据>.单例.游戏首页脚本.年龄增长(时间);

					//改变玩家地图
					单例模式<玩家>.单例.所在地图 = 地图下标;

					//更新地图按钮
					更新地图按钮();

					//更新玩家面板
					单例模式<数据>.单例.游戏首页脚本.更新玩家面板();

					//重构游戏卡牌池子
					单例模式<玩家>.单例.玩家抽卡.初始化抽卡概率();

					//提示速度面板关掉
					提示速度面板.SetActive(false);

					//地图关掉
					gameObject.SetActive(false);

					//提示
					单例模式<数据>.单例.首页脚本.提示(string.Format("历经{0}年{1}月,你终于到达{2},此时你已经{3}了", 年份, 月份,单例模式<玩家>.单例.所在地图名称,单例模式<玩家>.单例.玩家角色.年龄));
				});
			});
		}
		
	}
}
