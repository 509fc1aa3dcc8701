// Stands in for Unity's WWW (a real HTTP GET through System.Net.Http, awaited as a yield instruction); not the real engine.
using System;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;
using System.Web;

namespace UnityEngine {
	public class WWW : CustomYieldInstruction {
		static readonly HttpClient http = new HttpClient();
		volatile bool done;
		byte[] data = new byte[0];
		string err;
		Texture2D tex;

		public WWW(string url) {
			Task.Run(async () => {
				try {
					using var r = await http.GetAsync(url);
					data = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				} catch (Exception e) { err = e.Message; }
				done = true;
			});
		}

		public override bool keepWaiting => !done;
		public string error => done ? err : null;
		public byte[] bytes => done ? data : new byte[0];
		public string text => Encoding.UTF8.GetString(bytes);
		public Texture2D texture {
			get {
				if (tex == null) { tex = new Texture2D(2, 2); tex.LoadImage(bytes); }
				return tex;
			}
		}

		public static string EscapeURL(string s) => HttpUtility.UrlEncode(s, Encoding.UTF8);
	}
}
