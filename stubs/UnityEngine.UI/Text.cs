// Stand-in for UnityEngine.UI.Text (not the real Unity engine): holds its string, draws nothing.
namespace UnityEngine.UI {
	public class Text : Behaviour {
		public string text = "";
	}
}
