// Stand-in for the Tapdaq ads SDK (not the real Tapdaq): no network; loads are ready at once, a shown ad closes at the next frame.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Tapdaq {
	public enum TDMBannerSize { Standard }
	public enum TDBannerPosition { Bottom }

	public class TDVideoReward { }

	public class TDAdEvent {
		public string adType, tag;
		public TDAdEvent(string adType, string tag) { this.adType = adType; this.tag = tag; }
		public bool IsVideoEvent() => adType == "VIDEO" || adType == "REWARD_AD";
	}

	public static class TDCallbacks {
		public static Action TapdaqConfigLoaded;
		public static Action<TDAdEvent> AdAvailable, AdClosed;
		public static Action<TDVideoReward> RewardVideoValidated;
	}

	public static class AdManager {
		public static bool allowBanners = true;
		internal static HashSet<string> ready = new HashSet<string>();
		internal static List<TDAdEvent> closing = new List<TDAdEvent>();

		public static void Init() => TDCallbacks.TapdaqConfigLoaded?.Invoke();

		static void Load(string adType, string tag) {
			ready.Add(adType + " " + tag);
			TDCallbacks.AdAvailable?.Invoke(new TDAdEvent(adType, tag));
		}
		static void Show(string adType, string tag) {
			if (!ready.Remove(adType + " " + tag)) return;
			Host.AdsShown.Add(adType + " " + tag);
			closing.Add(new TDAdEvent(adType, tag));
		}
		internal static void CloseShown() {
			var shown = closing.ToArray();
			closing.Clear();
			foreach (var e in shown) {
				try {
					if (e.adType == "REWARD_AD") TDCallbacks.RewardVideoValidated?.Invoke(new TDVideoReward());
					TDCallbacks.AdClosed?.Invoke(e);
				} catch (Exception ex) { Debug.LogException(ex); }
			}
		}

		public static void LoadInterstitial(string tag) => Load("INTERSTITIAL", tag);
		public static void ShowInterstitial(string tag) => Show("INTERSTITIAL", tag);
		public static void LoadVideo(string tag) => Load("VIDEO", tag);
		public static bool IsVideoReady(string tag) => ready.Contains("VIDEO " + tag);
		public static void ShowVideo(string tag) => Show("VIDEO", tag);
		public static void LoadRewardedVideo(string tag) => Load("REWARD_AD", tag);
		public static bool IsRewardedVideoReady(string tag) => ready.Contains("REWARD_AD " + tag);
		public static void ShowRewardVideo(string tag) => Show("REWARD_AD", tag);

		public static void RequestBanner(TDMBannerSize size) => Load("BANNER", "default");
		public static bool IsBannerReady() => ready.Contains("BANNER default");
		public static void ShowBanner(TDBannerPosition position) {
			if (allowBanners && IsBannerReady()) Host.BannerShown = true;
		}
		public static void HideBanner() => Host.BannerShown = false;
	}
}
