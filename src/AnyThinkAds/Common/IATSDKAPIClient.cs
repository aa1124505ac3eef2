using AnyThinkAds.Api;

namespace AnyThinkAds.Common
{
    public interface IATSDKAPIClient
    {
		void initSDK(string appId, string appkey);
		void initSDK(string appId, string appkey, ATSDKInitListener listener);
		void getUserLocation(ATGetUserLocationListener listener);
		void setGDPRLevel(int level);
		int getGDPRLevel();
		void showGDPRAuth();
		void addNetworkGDPRInfo(int networkType, string mapJson);
		void setChannel(string channel);
		void setSubChannel(string subchannel);
		void initCustomMap(string cutomMap);
		void setCustomDataForPlacementID(string customData, string placementID);
		void setLogDebug(bool isDebug);
		bool isEUTraffic();
		void deniedUploadDeviceInfo(string deniedInfo);
		void setExcludeBundleIdArray(string bundleIds);
		void setExcludeAdSourceIdArrayForPlacementID(string placementID, string adsourceIds);

		/// <summary>
		/// 设置sdk所属地区：0或者沒有调用该方法，则表示中国。1为海外。
		/// </summary>
		/// <param name="area"></param>
		void setSDKArea(int area);

		/// <summary>
		/// 获取推荐地区 0:中国 1:海外
		/// </summary>
		/// <param name="listener"></param>
		void getArea(ATGetAreaListener listener);

		/// <summary>
		/// 设置用户是否安装了微信
		///  true: 已安装
		///  false: 未安装
		/// </summary>
		void setWXStatus(bool install);

		/// <summary>
		/// 设置经纬度
		/// </summary>
		/// <param name="longitude"></param>
		/// <param name="latitude"></param>
		void setLocation(double longitude, double latitude);

    }
}
