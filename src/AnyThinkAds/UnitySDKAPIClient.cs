/*
 * Implements the SDK API interface with empty bodies, so every setter, init and show call returns
 * without doing anything. Listeners passed to initSDK, getUserLocation and getArea are never
 * invoked. The two methods that return data give fixed answers, and earlier set calls never change
 * those answers.
 */
using UnityEngine;
using AnyThinkAds.Api;
using AnyThinkAds.Common;

namespace AnyThinkAds
{
	internal class UnitySDKAPIClient : IATSDKAPIClient
	{
		public void initSDK (string appId, string appkey)
		{
			
		}

		public void initSDK (string appId, string appkey, ATSDKInitListener listener)
		{
			
		}

		public void getUserLocation (ATGetUserLocationListener listener)
		{
		}

		public void setGDPRLevel (int level)
		{
		}

		public void showGDPRAuth ()
		{
		}

		public void addNetworkGDPRInfo (int networkType, string mapJson)
		{
		}

		public void setChannel (string channel) {

		}
		public void setSubChannel (string subchannel) {

		}

		public void initCustomMap(string cutomMap) {

		}

		public void setCustomDataForPlacementID(string customData, string placementID) {

		}

		public void setLogDebug(bool isDebug) {

		}

		public int getGDPRLevel(){
			// This is a constant, because setGDPRLevel keeps nothing, so a level set earlier is
			// never reported back here.
			return ATSDKAPI.PERSONALIZED;
		}

		public bool isEUTraffic() {
			// This is fixed at false, so any caller using this client always sees non-EU traffic.
			return false;
		}

		public void deniedUploadDeviceInfo(string deniedInfo) {
			
		}

		public void setExcludeBundleIdArray(string bundleIds) {
			
		}

		public void setExcludeAdSourceIdArrayForPlacementID(string placementID, string adsourceIds) {
			
		}

		/// <summary>
		/// 设置sdk所属地区：0或者沒有调用该方法，则表示中国。1为海外。
		/// </summary>
		/// <param name="area"></param>
		public void setSDKArea (int area)
		{
		}

		/// <summary>
		/// 获取推荐地区 0:中国 1:海外
		/// </summary>
		/// <param name="listener"></param>
		public void getArea (ATGetAreaListener listener)
		{
		}

		/// <summary>
		/// 设置用户是否安装了微信
		///  true: 已安装
		///  false: 未安装
		/// </summary>
		public void setWXStatus (bool install)
		{
		}

		/// <summary>
		/// 设置经纬度
		/// </summary>
		/// <param name="longitude"></param>
		/// <param name="latitude"></param>
		public void setLocation (double longitude, double latitude)
		{

		}
	}

}
