// Stand-in host part for the SDK stand-ins (not the real Unity engine): their static state, frame-start input commit and what they recorded.
using System.Collections.Generic;
using UnityEngine.EventSystems;

namespace UnityEngine {
	public static partial class Host {
		public static bool ApprovePurchases;
		public static List<string> PurchaseRequests = new List<string>();
		internal static HashSet<string> OwnedProducts = new HashSet<string>();
		public static List<string> AdsShown = new List<string>();
		public static bool BannerShown;
		public static List<(string name, IDictionary<string, object> data)> AnalyticsEvents = new List<(string, IDictionary<string, object>)>();
		public static List<(Texture2D texture, string message)> Shares = new List<(Texture2D, string)>();
		public static List<string> SocialRequests = new List<string>();

		static partial void ResetSdks() {
			ApprovePurchases = false;
			PurchaseRequests.Clear();
			OwnedProducts.Clear();
			AdsShown.Clear();
			BannerShown = false;
			AnalyticsEvents.Clear();
			Shares.Clear();
			SocialRequests.Clear();
			EventSystem.current = null;
			InControl.InputManager.ActiveDevice = new InControl.InputDevice();
			Tapdaq.AdManager.allowBanners = true;
			Tapdaq.AdManager.ready.Clear();
			Tapdaq.AdManager.closing.Clear();
			Tapdaq.TDCallbacks.TapdaqConfigLoaded = null;
			Tapdaq.TDCallbacks.AdAvailable = null;
			Tapdaq.TDCallbacks.AdClosed = null;
			Tapdaq.TDCallbacks.RewardVideoValidated = null;
		}

		static partial void BeginFrameSdks() {
			InControl.InputManager.ActiveDevice.Commit();
			Tapdaq.AdManager.CloseShown();
		}
	}
}
