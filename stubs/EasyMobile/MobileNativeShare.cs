// Stand-in for EasyMobile's MobileNativeShare (not the real Easy Mobile plugin): records what was shared in Host.Shares, opens no share sheet.
namespace EasyMobile {
	public static class MobileNativeShare {
		public static void ShareTexture2D(UnityEngine.Texture2D texture, string filename, string message) {
			UnityEngine.Host.Shares.Add((texture, message));
		}
	}
}
