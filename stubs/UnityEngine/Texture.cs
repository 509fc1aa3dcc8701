// Stands in for Unity's Texture, Texture2D, RenderTexture, TextureFormat and Sprite (sizes only, blank pixels); not the real engine.
namespace UnityEngine {
	public enum TextureFormat { RGBA32 = 4, ARGB32 = 5 }

	public class Texture : Object {
		public virtual int width { get; set; }
		public virtual int height { get; set; }
	}

	public class Texture2D : Texture {
		public Texture2D(int width, int height, TextureFormat textureFormat = TextureFormat.RGBA32, bool mipChain = true) {
			this.width = width; this.height = height;
		}
		public void ReadPixels(Rect source, int destX, int destY) {
			if (destX < 0 || destY < 0 || destX + source.width > width || destY + source.height > height)
				Debug.LogError("Trying to read pixels out of bounds");
		}
		public void Apply() { }
		public bool LoadImage(byte[] data) {
			byte[] sig = { 137, 80, 78, 71, 13, 10, 26, 10 };
			bool png = data != null && data.Length >= 24;
			for (int i = 0; png && i < 8; i++) png = data[i] == sig[i];
			if (!png) { width = height = 8; return false; }
			width = (data[16] << 24) | (data[17] << 16) | (data[18] << 8) | data[19];
			height = (data[20] << 24) | (data[21] << 16) | (data[22] << 8) | data[23];
			return true;
		}
	}

	public class RenderTexture : Texture {
		public static RenderTexture active;
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }
	}

	public class Sprite : Object { }
}
