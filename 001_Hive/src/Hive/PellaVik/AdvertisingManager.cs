using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Hive;
using Hive.AopParadigm;
using Hive.Impl.AopParadigm.JoinPoints.Ads;
using Hive.Ads;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.Networking;
using UnityEngine.UI;

namespace Hive.PellaVik
{
	/// <summary>
	/// Advertising manager. Supports all ad types, frequency capping, ad priorioties and banner base ad model.
	/// </summary>
	public class AdvertisingManager : SingletonMonoBehaviour<AdvertisingManager>
	{
		private static bool _bannerVisibilityLastValue = false;
		private enum AdType
		{
			IronSource = 0,
			AppLovin,
		}

		/// <summary>
		/// Raised when a rewarded video ends.
		/// </summary>
		/// <param name="result">Is video fully watched</param>
		public static event Action<bool> OnVideoAdFinish;
		public static event Action<bool> OnBannerVisibilityChanged;
		private const string EMPTY_STRING = "";
		private const string IRONSOURCE_POSTFIX = "ironsource";
		private const string APPLOVIN_POSTFIX = "applovin";
		/// <summary>
		/// Get from https://developers.google.com/admob/android/monetization
		/// $0.00008/request * 2 views/request
		/// </summary>
		private const float ADMOB_IMPRESSION_DEFAULT_REVENUE = 0.00016f;
		private const float CROSSPROMO_ON_START_AWAITING_TIME = 2f;
		private const float CROSSPROMO_SESSION_PAUSE_TIME = 10f;
		internal const float CROSSPROMO_SHOW_DELAY = 0.2f;
		private string _adsConfigUrl;
		private string _revenueConfigUrl;
		private bool isVideoShowing;
		private bool isInterstitialShowing;
		private bool isCrossPromoShowing;
		private bool isBannerShowing;
		private bool isAdsInitialized;
		private bool isBannerLoaded;
		private bool isNeedShowBannerAfterLoad;
		private Action<bool> callbackVideo;
		private Action<bool> callbackInterstitial;
		private List<AdType> adPriority;
		private ILLAudioManager _audioManager;
		private GameManager cachedGameManager;
		private StatisticsManager cachedStatisticsManager;
		private string currentShowVideoEventName;
		private bool _managerEnabled;
		private float _appPauseTimestamp; //realtimeSinceStartup
		private Coroutine _showCrossPromoRoutine;
		
		public CrossPromoType CrossPromoType { get; private set; }
		
		private void RemoteWarnings()
		{
			if (currentShowVideoEventName != null)
			{
				currentShowVideoEventName = null;
			}
			if (adPriority != null)
			{
				adPriority = null;
			}
		}

		/// <summary>
		/// Did cross promo enabled.
		/// </summary>
		public bool EnableCrossPromo { get; set; }
		/// <summary>
		/// Did cros promo show after game process resume.
		/// </summary>
		public bool AutoshowCrossPromoOnResume { get; set; }
		/// <summary>
		/// Did cross promo show after game process start.
		/// </summary>
		public bool AutoshowCrossPromoOnStart { get; set; }
		/// <summary>
		/// Did banner ad available.
		/// </summary>
		public bool EnableBanner { get; set; }
		/// <summary>
		/// Did interstitial ad available.
		/// </summary>
		public bool EnableInterstitial { get; set; }
		/// <summary>
		/// Did rewarded video available.
		/// </summary>
		public bool EnableRewardedVideo { get; set; }

		public bool IsVideoShowing { get { return isVideoShowing; } }
		public bool IsInterstitialShowing { get { return isInterstitialShowing; } }
		public bool IsBannerShowing { get { return isBannerShowing; } }

		/// <summary>
		/// Did admob banner was loaded.
		/// </summary>
		/// <value><c>true</c> if is banner loaded; otherwise, <c>false</c>.</value>
		private bool IsBannerLoaded
		{ 
			get { return isBannerLoaded; }
			set
			{
				if(isBannerLoaded != value)
				{
					isBannerLoaded = value;
					if(isBannerLoaded)
					{
						if(isNeedShowBannerAfterLoad)
						{
							isNeedShowBannerAfterLoad = false;
							ShowBanner();
						}
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the ad priority list serialized to string.
		/// </summary>
		/// <value>The ad priority list.</value>
		private List<AdType> AdPriorityList
		{
			get
			{ 
				var priorityList = PlayerPrefs.GetString(GamePrefs.AD_PRIORITY_LIST, string.Empty);
				if(string.IsNullOrEmpty(priorityList) == false)
				{
					return JsonConvert.DeserializeObject<List<AdType>>(priorityList);
				}
				return null;
			}
			set
			{
				PlayerPrefs.SetString(GamePrefs.AD_PRIORITY_LIST, JsonConvert.SerializeObject(value));
				PlayerPrefs.Save();
			}
		}

		/// <summary>
		/// Gets or sets the ad priority weights.
		/// </summary>
		/// <value>The ad priority weights.</value>
		private List<int> AdPriorityWeights
		{
			get
			{
				var priorityWeights = PlayerPrefs.GetString(GamePrefs.AD_PRIORITY_WEIGHTS, string.Empty);
				if(string.IsNullOrEmpty(priorityWeights) == false)
				{
					return JsonConvert.DeserializeObject<List<int>>(priorityWeights);
				}
				return null;
			}
			set
			{
				PlayerPrefs.SetString(GamePrefs.AD_PRIORITY_WEIGHTS, JsonConvert.SerializeObject(value));
				PlayerPrefs.Save();
			}
		}
		/// <summary>
		/// Gets the cached game manager. There are problems with script lifecicle so GameManager was cached after first usage.
		/// </summary>
		/// <value>The cached game manager.</value>
		private GameManager CachedGameManager
		{
			get
			{
				if(cachedGameManager == null)
				{
					cachedGameManager = GameManager.Instance;
				}
				return cachedGameManager;
			}
		}
		/// <summary>
		/// Gets the cached statistics manager. There are problems with script lifecicle so StatisticsManager was cached after first usage.
		/// </summary>
		/// <value>The cached statistics manager.</value>
		private StatisticsManager CachedStatisticsManager
		{
			get
			{
				if(cachedStatisticsManager == null)
				{
					cachedStatisticsManager = StatisticsManager.Instance;
				}
				return cachedStatisticsManager;
			}
		}

		protected void Awake()
		{
			EnableInterstitial = false;
			EnableRewardedVideo = false;
			EnableBanner = false;
			EnableCrossPromo = false;
		}

		internal void Run(AdvertisingManagerSettings settings)
		{
			EnableCrossPromo  = settings.EnableCrossPromo;
			AutoshowCrossPromoOnStart = settings.AutoshowCrossPromoOnStart;
			AutoshowCrossPromoOnResume = settings.AutoshowCrossPromo;
			CrossPromoType = settings.CrossPromoDefaultNetwork;
			_autoshowCrossPromoOnStartDelay = settings.AutoshowCrossPromoOnStartDelay;
				
			EnableInterstitial = settings.EnableInterstitial;
			EnableRewardedVideo = settings.EnableRewardedVideo;
			EnableBanner = settings.EnableBanner;
			_adsConfigUrl = settings.AdsConfigUrl;
			_revenueConfigUrl = settings.RevenueConfigUrl;

			_audioManager = settings.AudioManager;
			OnEnable();
			GameManager_OnGameLoad();
		}
		
		private void OnEnable()
		{
			if (_managerEnabled)
			{
				return;
			}
			_managerEnabled = true;
			HiveFoundation.Instance.Pause += OnAppPause;
			HiveFoundation.Instance.Resume += OnAppResume;

			//IronSource
			LLIronSourceManager.OnIronSourceVideoShow += LLIronSourceManager_OnIronSourceVideoShow;
			LLIronSourceManager.OnIronSourceVideoFinish += LLIronSourceManager_OnIronSourceVideoFinish;

			LLIronSourceManager.OnIronSourceInterstitialShow += LLIronSourceManager_OnIronSourceInterstitialShow;
			LLIronSourceManager.OnIronSourceInterstitialFinish += LLIronSourceManager_OnIronSourceInterstitialFinish;

			LLIronSourceManager.OnIronSourceBannerDidLoad += LLIronSource_OnBannerDidLoad;

			//AppLovin
			LLAppLovinManager.OnAppLovinVideoShow += LLAppLovinManager_OnAppLovinVideoShow;
			LLAppLovinManager.OnAppLovinVideoFinish += LLAppLovinManager_OnAppLovinVideoFinish;

			LLAppLovinManager.OnAppLovinInterstitialShow += LLAppLovinManager_OnAppLovinInterstitialShow;
			LLAppLovinManager.OnAppLovinInterstitialFinish += LLAppLovinManager_OnAppLovinInterstitialFinish;

			//Tapdaq
			LLTapdaqManager.OnTapdaqInterstitialFinish += LLTapdaqManager_OnTapdaqInterstitialFinish;

			//Cross promo
			LLCrossPromoManager.OnCrossPromoFinishPromo += LLCrossPromo_OnCrossPromoFinishPromo;

			// AdMob
			LLAdmobManager.OnBannerLoad += LLAdmobManager_OnBannerLoad;

			OnRemoteSettingsUpdated();
			RemoteSettings.Updated += OnRemoteSettingsUpdated;
		}

		private void OnDisable()
		{
			if (!_managerEnabled)
			{
				return;
			}
			_managerEnabled = false;
			
			HiveFoundation.Instance.Pause -= OnAppPause;
			HiveFoundation.Instance.Resume -= OnAppResume;
			//IronSource
			LLIronSourceManager.OnIronSourceVideoShow -= LLIronSourceManager_OnIronSourceVideoShow;
			LLIronSourceManager.OnIronSourceVideoFinish -= LLIronSourceManager_OnIronSourceVideoFinish;

			LLIronSourceManager.OnIronSourceInterstitialShow -= LLIronSourceManager_OnIronSourceInterstitialShow;
			LLIronSourceManager.OnIronSourceInterstitialFinish -= LLIronSourceManager_OnIronSourceInterstitialFinish;

			LLIronSourceManager.OnIronSourceBannerDidLoad -= LLIronSource_OnBannerDidLoad;

			//AppLovin
			LLAppLovinManager.OnAppLovinVideoShow -= LLAppLovinManager_OnAppLovinVideoShow;
			LLAppLovinManager.OnAppLovinVideoFinish -= LLAppLovinManager_OnAppLovinVideoFinish;

			LLAppLovinManager.OnAppLovinInterstitialShow -= LLAppLovinManager_OnAppLovinInterstitialShow;
			LLAppLovinManager.OnAppLovinInterstitialFinish -= LLAppLovinManager_OnAppLovinInterstitialFinish;

			//Tapdaq
			LLTapdaqManager.OnTapdaqInterstitialFinish -= LLTapdaqManager_OnTapdaqInterstitialFinish;

			//Cross promo
			LLCrossPromoManager.OnCrossPromoFinishPromo -= LLCrossPromo_OnCrossPromoFinishPromo;

			// AdMob
			LLAdmobManager.OnBannerLoad -= LLAdmobManager_OnBannerLoad;
			RemoteSettings.Updated -= OnRemoteSettingsUpdated;
		}

		private void OnAppPause()
		{
			_appPauseTimestamp = Time.realtimeSinceStartup;
			_internalCrossPromoSuppressionStrategy.OnPause();
			if (_crossPromoSuppressionStrategy != null)
			{
				_crossPromoSuppressionStrategy.OnPause();
			}
		}

		private void OnAppResume()
		{
			_internalCrossPromoSuppressionStrategy.OnBeforeResume();
			var strategy = _crossPromoSuppressionStrategy;
			if (strategy != null)
			{
				strategy.OnBeforeResume();
			}
			if (AutoshowCrossPromoOnStart && _appPauseTimestamp == 0)
			{
				ShowCrossPromo(_autoshowCrossPromoOnStartDelay, CROSSPROMO_ON_START_AWAITING_TIME);
			}
			else if (AutoshowCrossPromoOnResume 
				&& Time.realtimeSinceStartup - _appPauseTimestamp > CROSSPROMO_SESSION_PAUSE_TIME)
			{
				ShowCrossPromo(CROSSPROMO_SHOW_DELAY);
			}
		
			_internalCrossPromoSuppressionStrategy.OnAfterResume();
			if (strategy != null)
			{
				strategy.OnAfterResume();
			}
		}
		
		#region Manage Ad Showning
		/// <summary>
		/// Check rewarded video is ready to show.
		/// </summary>
		/// <param name="zoneIdentifier">Zone identifier (for advanced functions)</param>
		public bool IsVideoAvailable(string zoneIdentifier = EMPTY_STRING)
		{
			if(EnableRewardedVideo)
			{
				if(!isAdsInitialized)
				{
					InitializeAds();
				}
				if(UnityEngine.Application.internetReachability != NetworkReachability.NotReachable && !isVideoShowing && adPriority != null)
				{
					for(int i = 0; i < adPriority.Count; i++)
					{
						bool isAdAvailable = IsVideoAvailableForAd(adPriority[i], zoneIdentifier);
						if(isAdAvailable)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Check interstitial is ready to show.
		/// </summary>
		/// <param name="zoneIdentifier">Zone identifier (for advanced functions)</param>
		public bool IsInterstitialAvailable(string zoneIdentifier = EMPTY_STRING)
		{
			if(EnableInterstitial)
			{
				if(!isAdsInitialized)
				{
					InitializeAds();
				}
				if(UnityEngine.Application.internetReachability != NetworkReachability.NotReachable && !isInterstitialShowing && adPriority != null)
				{
					for(int i = 0; i < adPriority.Count; i++)
					{
						bool isAdAvailable = IsInterstitialAvailableForAd(adPriority[i], zoneIdentifier);
						if(isAdAvailable)
						{
							return true;
						}
					}
				}
			}
			return false;
		}
		/// <summary>
		/// Show rewarded video.
		/// </summary>
		/// <param name="zoneIdentifier">Zone identifier (for advanced functions)</param>
		/// <param name="analyticKey">Ad analytics identifier</param>
		/// <param name="callback">Callback (true if successfully showed/finished)</param>
		public void ShowVideo(string zoneIdentifier = EMPTY_STRING, 
				  			  string analyticKey = EMPTY_STRING, Action<bool> callback = null)
		{
			if(EnableRewardedVideo)
			{
				if(UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
				{
					if(callback != null)
					{
						callback(false);
					}
				}
				else
				{
					CachedStatisticsManager.VideoShowed++;
					AnalyticsHelper.OnRewardedVideoRequested();

					if(IsVideoAvailable(zoneIdentifier))
					{
						callbackVideo = callback;
						if (_audioManager != null)
						{
							_audioManager.Mute();
						}
						CachedGameManager.PauseGame(true, this);
						_internalCrossPromoSuppressionStrategy.SuppressManually = true;
						if(adPriority != null)
						{
							for(int i = 0; i < adPriority.Count; i++)
							{
								bool isAdAvailable = IsVideoAvailableForAd(adPriority[i], zoneIdentifier);
								if(isAdAvailable)
								{
									ShowVideoForAd(adPriority[i], zoneIdentifier, analyticKey);
									break;
								}
							}
						}
					}
					else
					{
						if(callback != null)
						{
							callback.Invoke(false);
						}
					}
				}
			}
			else
			{
				if(callback != null)
				{
					callback.Invoke(false);
				}
			}
		}
		/// <summary>
		/// Show interstitial.
		/// </summary>
		/// <param name="zoneIdentifier">Zone identifier (for advanced functions)</param>
		/// <param name="callback">Callback (true if successfully showed/finished)</param>
		public void ShowInterstitial(string zoneIdentifier = EMPTY_STRING, Action<bool> callback = null)
		{
			if(EnableInterstitial)
			{
				if(IsInterstitialAvailable(zoneIdentifier))
				{
					if(UnityEngine.Application.internetReachability == NetworkReachability.NotReachable)
					{
						if(callback != null)
						{
							callback(false);
						}
					}
					else
					{
						AnalyticsHelper.OnInterstitialRequested();
						if(adPriority != null)
						{
							_internalCrossPromoSuppressionStrategy.SuppressManually = true;
							for(int i = 0; i < adPriority.Count; i++)
							{
								bool isAdAvailable = IsInterstitialAvailableForAd(adPriority[i], zoneIdentifier);
								if(isAdAvailable)
								{
									callbackInterstitial = callback;
									ShowInterstitialForAd(adPriority[i], zoneIdentifier);
									break;
								}
							}
						}
					}
				}
				else
				{
					if(callback != null)
					{
						callback(false);
					}
				}
			}
			else
			{
				if(callback != null)
				{
					callback(false);
				}
			}
		}

		/// <summary>
		/// Show banner.
		/// </summary>
		public void ShowBanner()
		{
			if(EnableBanner)
			{
				if(IsBannerLoaded)
				{
					LLAdmobManager.ShowBanner();
					isNeedShowBannerAfterLoad = false;
				}
				else
				{
					isNeedShowBannerAfterLoad = true;
				}
				isBannerShowing = true;
			}
		}

		/// <summary>
		/// Hide banner.
		/// </summary>
		public void HideBanner()
		{
			LLAdmobManager.HideBanner();
			isBannerShowing = false;
			isNeedShowBannerAfterLoad = false;
			SetBannerVisibilityChanged(false);
		}
		
		#endregion

		/// <summary>
		/// Basic ad networks initialization.
		/// </summary>
		private void InitializeAds()
		{
			if(!isAdsInitialized)
			{
				isAdsInitialized = true;
			}
		}

		/// <summary>
		/// Fill user ad priority list by probabilities from server.
		/// </summary>
		/// <param name="receivedAdWeights">Received ad weights</param>
		private void FillUserAdPriority(List<int> receivedAdWeights = null)
		{
			List<int> currentAdWeights = AdPriorityWeights;
			List<AdType> currentAdPriorityList = AdPriorityList;
			int adMaxCount = Enum.GetNames(typeof(AdType)).Length;

			bool isReceiveData = false;
			if(currentAdPriorityList == null) //First start
			{
				isReceiveData = true;
			}
			else if(currentAdWeights == null) //Not saved ad weights
			{
				isReceiveData = true;
			}
			else if(receivedAdWeights != null) //New data from server
			{
				if(receivedAdWeights.Count != currentAdWeights.Count)
				{
					isReceiveData = true;
				}
				else
				{
					for(int i = 0; i < currentAdWeights.Count; i++)
					{
						if(currentAdWeights[i] != receivedAdWeights[i])
						{
							isReceiveData = true;
							break;
						}
					}
				}
			}
			
			if(isReceiveData)
			{
				if(receivedAdWeights == null)
				{
					if(currentAdWeights == null)
					{
						currentAdWeights = new List<int>();
						if(adMaxCount > 0)
						{
							currentAdWeights.Add(1); //100% IronSource - default value
						}
					}
				}
				else
				{
					currentAdWeights = receivedAdWeights;
				}
				AdPriorityWeights = currentAdWeights;
				currentAdPriorityList = new List<AdType>();
				
				int weightsSum = 0;
				int totalWeight = 0;
				int adTypeCount = Mathf.Min(currentAdWeights.Count, adMaxCount);
				
				for (int i = 0; i < adTypeCount; i++)
				{
					weightsSum += currentAdWeights[i];
				}
				
				if (weightsSum > 0)
				{
					List<float> weights = new List<float>(adTypeCount);
					for (int i = 0; i < adTypeCount; i++)
					{
						totalWeight += currentAdWeights[i];
						weights.Add((float)totalWeight / weightsSum);
					}
					weights[adTypeCount - 1] = 1;
					
					float probability = UnityEngine.Random.value;
					
					for (int i = 0; i < weights.Count; i++)
					{
						if (probability <= weights[i])
						{
							currentAdPriorityList.Add((AdType)i);
							break;
						}
					}
					
					List<AdType> remainAdPriorityList = new List<AdType>();
					for (int i = 0; i < adTypeCount; i++)
					{
						AdType adType = (AdType)i;
						if (adType != currentAdPriorityList[0])
						{
							remainAdPriorityList.Add(adType);
						}
					}
					
					int remTypesCount = remainAdPriorityList.Count;
					for (int i = 0; i < remTypesCount - 1; i++)
					{
						int randIndex = UnityEngine.Random.Range(i, remTypesCount);
						AdType temp = remainAdPriorityList[i];
						remainAdPriorityList[i] = remainAdPriorityList[randIndex];
						remainAdPriorityList[randIndex] = temp;
					}
					
					for (int i = 0; i < remTypesCount; i++)
					{
						currentAdPriorityList.Add(remainAdPriorityList[i]);
					}
				}
				
				AdPriorityList = currentAdPriorityList;
				adPriority = currentAdPriorityList;
			}
			else
			{
				adPriority = AdPriorityList;
			}
		}

		/// <summary>
		/// Determines whether is interstitial available for concrete ad type.
		/// </summary>
		/// <returns>The interstitial available for ad.</returns>
		/// <param name="currentAdType">Current ad type.</param>
		/// <param name="zoneIdentifier">Zone identifier.</param>
		private bool IsInterstitialAvailableForAd(AdType currentAdType, string zoneIdentifier)
		{
			bool isAdAvailable = false;

			switch(currentAdType)
			{
				case AdType.IronSource:
					
					isAdAvailable = LLIronSourceManager.IsInterstitialAvailable;
					if(!isAdAvailable)
					{
						LLIronSourceManager.RequestInterstitial();
					}

					break;
				case AdType.AppLovin:
					
					isAdAvailable = LLAppLovinManager.IsInterstitialAvailable(zoneIdentifier);
					
					break;
			}	

			return isAdAvailable;
		}

		/// <summary>
		/// Determines whether is video availabe for concrete ad type.
		/// </summary>
		/// <returns><c>true</c> if is video availabe for ad; otherwise, <c>false</c>.</returns>
		/// <param name="currentAdType">Current ad type.</param>
		/// <param name="zoneIdentifier">Zone identifier.</param>
		private bool IsVideoAvailableForAd(AdType currentAdType, string zoneIdentifier)
		{
			bool isAdAvailable = false;

			switch(currentAdType)
			{
				case AdType.IronSource:
					
					isAdAvailable = LLIronSourceManager.IsVideoAvailable;
					
					break;
				case AdType.AppLovin:
					
					isAdAvailable = LLAppLovinManager.IsVideoAvailable(zoneIdentifier);
					
					break;
			}
			return isAdAvailable;
		}

		/// <summary>
		/// Shows the interstitial for concrete ad type.
		/// </summary>
		/// <param name="currentAdType">Current ad type.</param>
		/// <param name="zoneIdentifier">Zone identifier.</param>
		private void ShowInterstitialForAd(AdType currentAdType, string zoneIdentifier)
		{
			switch (currentAdType)
			{
				case AdType.IronSource:

					LLIronSourceManager.ShowInterstitial();
					
					break;
				case AdType.AppLovin:
					
					LLAppLovinManager.ShowInterstitial(zoneIdentifier);

					break;
			}
			CachedStatisticsManager.InterstitialShowed++;
		}

		/// <summary>
		/// Shows the video for concrete ad type.
		/// </summary>
		/// <param name="currentAdType">Current ad type.</param>
		/// <param name="zoneIdentifier">Zone identifier.</param>
		/// <param name="analyticKey">Analytic key.</param>
		private void ShowVideoForAd(AdType currentAdType, string zoneIdentifier, string analyticKey)
		{
			switch(currentAdType)
			{
				case AdType.IronSource:

					currentShowVideoEventName = analyticKey + IRONSOURCE_POSTFIX;
					LLIronSourceManager.ShowVideo();
					
					break;
				case AdType.AppLovin:

					currentShowVideoEventName = analyticKey + APPLOVIN_POSTFIX;
					LLAppLovinManager.ShowVideo(zoneIdentifier);

					break;
			}
		}

		/// <summary>
		/// Determines whether the video show.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void OnVideoShow(bool result)
		{
			if(result == false)
			{
				if (_audioManager != null)
				{
					_audioManager.UnMute();
				}
				CachedGameManager.PauseGame(false, this);
				if(OnVideoAdFinish != null)
				{
					OnVideoAdFinish.Invoke(false);
				}
				if(callbackVideo != null)
				{
					callbackVideo.Invoke(false);
					callbackVideo = null;
				}
			}
			else
			{
				isVideoShowing = true;
				if(string.IsNullOrEmpty(currentShowVideoEventName) == false)
				{
					Analytics.CustomEvent(currentShowVideoEventName);
				}
				else
				{
					CustomDebug.LogWarning("Video event name should be nonempty");
				}
			}
			currentShowVideoEventName = string.Empty;
		}

		/// <summary>
		/// Determines whether the video finish.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void OnVideoFinish(bool result)
		{
			if (_audioManager != null)
			{
				_audioManager.UnMute();
			}
			CachedGameManager.PauseGame(false, this);
			if(OnVideoAdFinish != null)
			{
				OnVideoAdFinish.Invoke(result);
			}
			if(callbackVideo != null)
			{
				callbackVideo.Invoke(result);
				callbackVideo = null;
			}
			isVideoShowing = false;
			if(result)
			{
				CachedStatisticsManager.VideoFullWatched++;
				AnalyticsHelper.OnRewardedVideoClosed();
			}
		}

		/// <summary>
		/// Determines whether the interstitial show.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void OnInterstitialShow(bool result)
		{
			if(result)
			{
				if (_audioManager != null)
				{
					_audioManager.Mute();
				}
				CachedGameManager.PauseGame(true, this);
				isInterstitialShowing = true;
				AnalyticsHelper.OnInterstitialShow();
			}
			else
			{
				if (_audioManager != null)
				{
					_audioManager.UnMute();
				}
				CachedGameManager.PauseGame(false, this);
				if(callbackInterstitial != null)
				{
					callbackInterstitial.Invoke(false);
					callbackInterstitial = null;
				}
			}
		}
		
		/// <summary>
		/// Determines whether the interstitial finish.
		/// </summary>
		private void OnInterstitialFinish()
		{
			if (_audioManager != null)
			{
				_audioManager.UnMute();
			}
			CachedGameManager.PauseGame(false, this);
			CachedStatisticsManager.InterstitialFullWatched++;
			isInterstitialShowing = false;
			if(callbackInterstitial != null)
			{
				callbackInterstitial.Invoke(true);
				callbackInterstitial = null;
			}
		}
		
		/// <summary>
		/// Determines whether the cross promo finish.
		/// </summary>
		private void OnCrossPromoFinish()
		{
			if (_audioManager != null)
			{
				_audioManager.UnMute();
			}
		}

		private void SetBannerVisibilityChanged(bool visible)
		{
			if (visible == _bannerVisibilityLastValue)
			{
				return;
			}
			_bannerVisibilityLastValue = visible;
			if (OnBannerVisibilityChanged != null)
			{
				OnBannerVisibilityChanged(visible);
			}
		}

		#region IEnumerators
		/// <summary>
		/// Loads the ad priority from server.
		/// </summary>
		/// <returns>The ad priority from server.</returns>
		private IEnumerator LoadAdPriorityFromServer()
		{
			WWW downloader =  new WWW(_adsConfigUrl);
			
			yield return downloader;
			
			if(downloader.error != null)
			{
				CustomDebug.Log("Fail to download ad priority with error " + downloader.error);
			}
			else
			{
				string[] weights = CSVReader.SplitCsvGridByRows(downloader.text);
				List<int> receivedAdWeights = new List<int>(weights.Length);
				for(int i = 0; i < weights.Length; i++)
				{
					receivedAdWeights.Add(int.Parse(weights[i]));
				}
				FillUserAdPriority(receivedAdWeights);
			}
			
			downloader.Dispose();
		}
		
		/// <summary>
		/// Loads the AdMob impression revenue from server.
		/// </summary>
		/// <returns>The AdMob impression revenue from server.</returns>
		private IEnumerator LoadAdMobRevenueFromServer()
		{
			WWW downloader =  new WWW(_revenueConfigUrl);
			
			yield return downloader;
			
			if(downloader.error != null)
			{
				CustomDebug.Log("Fail to download ad priority with error " + downloader.error);
			}
			else
			{
				if (!float.TryParse(downloader.text, NumberStyles.Float, CultureInfo.InvariantCulture, out receivedAdMobImpressionRevenue))
				{
					receivedAdMobImpressionRevenue = -1f;
				}
			}
			
			downloader.Dispose();
		}

		#endregion

		#region Handle events
		/// <summary>
		/// Handles the event when the game has loaded.
		/// </summary>
		private void GameManager_OnGameLoad()
		{
			//Initializing ads
			if(!isAdsInitialized)
			{
				InitializeAds();
			}

			//Filling ad priority
			FillUserAdPriority();
			if (!string.IsNullOrEmpty(_adsConfigUrl))
			{
				StartCoroutine(LoadAdPriorityFromServer());
			}
			if (!string.IsNullOrEmpty(_revenueConfigUrl))
			{
				StartCoroutine(LoadAdMobRevenueFromServer());
			}
		}

		/// <summary>
		/// Raises the iron source video show event.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void LLIronSourceManager_OnIronSourceVideoShow(bool result)
		{
			if (result)
			{
				AnalyticsHelper.OnIronSourceRewardedVideoShow();
			}
			else
			{
				_internalCrossPromoSuppressionStrategy.SuppressManually = false;
			}
			OnVideoShow(result);
		}
		/// <summary>
		/// Raises the iron source video finish event.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void LLIronSourceManager_OnIronSourceVideoFinish(bool result)
		{
			_internalCrossPromoSuppressionStrategy.SuppressManually = false;

			if(result)
			{
				OnAdsShowJPA.OnAdsShow(AOP.AdviceAds, AdsKind.RewardedVideo);
			}
			OnVideoFinish(result);
		}

		/// <summary>
		/// Raises the iron source interstitial show event.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void LLIronSourceManager_OnIronSourceInterstitialShow(bool result)
		{
			if (result)
			{
				AnalyticsHelper.OnIronSourceInterstitialShow();
			}
			else
			{
				_internalCrossPromoSuppressionStrategy.SuppressManually = false;
			}
			OnInterstitialShow(result);
		}
		/// <summary>
		/// Raises the iron source interstitial finish event.
		/// </summary>
		private void LLIronSourceManager_OnIronSourceInterstitialFinish()
		{
			_internalCrossPromoSuppressionStrategy.SuppressManually = false;
			OnAdsShowJPA.OnAdsShow(AOP.AdviceAds, AdsKind.Interstitial);
			OnInterstitialFinish();
		}

		/// <summary>
		/// Raises the app lovin video show event.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void LLAppLovinManager_OnAppLovinVideoShow(bool result)
		{
			if (result)
			{
				AnalyticsHelper.OnAppLovinRewardedVideoShow();
			}
			else
			{
				_internalCrossPromoSuppressionStrategy.SuppressManually = false;
			}
			OnVideoShow(result);
		}
		/// <summary>
		/// Raises the app lovin video finish event.
		/// </summary>
		private void LLAppLovinManager_OnAppLovinVideoFinish()
		{
			_internalCrossPromoSuppressionStrategy.SuppressManually = false;
			OnAdsShowJPA.OnAdsShow(AOP.AdviceAds, AdsKind.RewardedVideo);
			OnVideoFinish(true);
		}

		/// <summary>
		/// Raises the app lovin interstitial show event.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void LLAppLovinManager_OnAppLovinInterstitialShow(bool result)
		{
			if (result)
			{
				AnalyticsHelper.OnAppLovinInterstitialShow();
			}
			else
			{
				_internalCrossPromoSuppressionStrategy.SuppressManually = false;
			}
			OnInterstitialShow(result);
		}
		/// <summary>
		/// Raises the app lovin interstitial finish event.
		/// </summary>
		private void LLAppLovinManager_OnAppLovinInterstitialFinish()
		{
			_internalCrossPromoSuppressionStrategy.SuppressManually = false;
			OnAdsShowJPA.OnAdsShow(AOP.AdviceAds, AdsKind.Interstitial);
			OnInterstitialFinish();
		}

		/// <summary>
		/// Raises the tapdaq interstitial finish event.
		/// </summary>
		private void LLTapdaqManager_OnTapdaqInterstitialFinish()
		{
			isCrossPromoShowing = false;
			OnCrossPromoFinish();
		}

		/// <summary>
		/// Handles the cross promo finish event.
		/// </summary>
		private void LLCrossPromo_OnCrossPromoFinishPromo()
		{
			isCrossPromoShowing = false;
			OnCrossPromoFinish();
		}

		/// <summary>
		/// Raises the admob banner load event.
		/// </summary>
		/// <param name="result">If set to <c>true</c> result.</param>
		private void LLAdmobManager_OnBannerLoad(bool result)
		{
			IsBannerLoaded = result;
			
			if(result && isBannerShowing)
			{
				float revenue = receivedAdMobImpressionRevenue > 0 
					? receivedAdMobImpressionRevenue 
					: ADMOB_IMPRESSION_DEFAULT_REVENUE;
				AnalyticsHelper.OnAdMobBannerChanged(revenue);
				OnAdsShowJPA.OnAdsShow(AOP.AdviceAds, AdsKind.Banner);
				SetBannerVisibilityChanged(true);
			}
		}

		/// <summary>
		/// Handles the iron source banner load event.
		/// </summary>
		/// <param name="message">Error message, null on success.</param>
		private void LLIronSource_OnBannerDidLoad(string message)
		{
			if((IsBannerLoaded = message == null) && isBannerShowing)
			{
				AnalyticsHelper.OnIronSourceBannerShow();
				OnAdsShowJPA.OnAdsShow(AOP.AdviceAds, AdsKind.Banner);
				SetBannerVisibilityChanged(true);
			}
		}

		private void OnRemoteSettingsUpdated()
		{
			CrossPromoType = (CrossPromoType)RemoteSettings.GetInt("CrossPromoType", (int)CrossPromoType);
		}

		#endregion
		
		private float _autoshowCrossPromoOnStartDelay = CROSSPROMO_SHOW_DELAY;
		
		private float receivedAdMobImpressionRevenue = -1;

		public void SuppressCrossPromo(CrossPromoSuppressionStrategy suppressionStrategy)
		{
			_crossPromoSuppressionStrategy = suppressionStrategy;
		}

		public bool CanShowCrossPromo
		{
			get
			{
				return EnableCrossPromo 
				    && !_internalCrossPromoSuppressionStrategy.Suppressed 
				    && (_crossPromoSuppressionStrategy == null || !_crossPromoSuppressionStrategy.Suppressed);
			} 
		}
		
		public bool IsCrossPromoAvailable
		{
			get
			{
				bool result = !isCrossPromoShowing;
				switch (CrossPromoType)
				{
					case CrossPromoType.Veltano:
						result = LLCrossPromoManager.IsAvailablePromo;
						break;
					default:
						result = LLTapdaqManager.IsInterstitialAvailable;
						break;
				}
				return result;
			}
		}

		private CrossPromoSuppressionStrategy _crossPromoSuppressionStrategy;
		
		private readonly ManualCrossPromoSuppressionStrategy _internalCrossPromoSuppressionStrategy
			= new ManualCrossPromoSuppressionStrategy(false);

		public void ShowCrossPromo(float delay = 0, float loadingTimeout = 0)
		{
			if(isCrossPromoShowing)
			{
				return;
			}
			isCrossPromoShowing = true;
			ShowCrossPromoInternal(delay, loadingTimeout);
		}

		private void ShowCrossPromoInternal(float delay, float loadingTimeout)
		{
			if (_showCrossPromoRoutine != null)
			{
				StopCoroutine(_showCrossPromoRoutine);
				_showCrossPromoRoutine = null;
			}
			if (delay > 0 || loadingTimeout > 0)
			{
				if (CanShowCrossPromo)
				{
					_showCrossPromoRoutine = StartCoroutine(ShowCrossPromoRoutine(delay, loadingTimeout));
				}
				else
				{
					isCrossPromoShowing = false;
				}
				return;
			}

			if (!CanShowCrossPromo)
			{
				isCrossPromoShowing = false;
				return;
			}
			
			_crossPromoSuppressionStrategy = null;
			if(IsCrossPromoAvailable)
			{
				if (_audioManager != null)
				{
					_audioManager.Mute();
				}

				switch (CrossPromoType)
				{
					case CrossPromoType.Veltano:
						LLCrossPromoManager.ShowPromo();
						break;
					default:
						LLTapdaqManager.ShowInterstitial();
						break;
				}
			}
			else
			{
				isCrossPromoShowing = false;
			}
		}

		private IEnumerator ShowCrossPromoRoutine (float delay, float loadingTimeout)
		{
			if (delay > 0)
			{
				yield return new WaitForSeconds(delay);
			}
			loadingTimeout = Mathf.Max(0, loadingTimeout - delay);
			if (loadingTimeout > 0)
			{
				var time = Time.realtimeSinceStartup;
				while (!IsCrossPromoAvailable && Time.realtimeSinceStartup - time < loadingTimeout)
				{
					yield return null;
				}
			}
			_showCrossPromoRoutine = null;
			ShowCrossPromoInternal(0, 0);
		}
	}
}
