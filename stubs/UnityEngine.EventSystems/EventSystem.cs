// Stand-in for UnityEngine.EventSystems (not the real Unity engine): event data and sending submit events to a GameObject.
using System.Linq;

namespace UnityEngine.EventSystems {
	public interface ISubmitHandler { void OnSubmit(BaseEventData eventData); }

	public class EventSystem : MonoBehaviour {
		public static EventSystem current { get; set; }
		void OnEnable() { current = this; }
		void OnDisable() { if (current == this) current = null; }
	}

	public class BaseEventData {
		public BaseEventData(EventSystem eventSystem) { }
	}

	public class PointerEventData : BaseEventData {
		public Vector2 scrollDelta;
		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public static class ExecuteEvents {
		public delegate void EventFunction<T>(T handler, BaseEventData eventData);

		public static EventFunction<ISubmitHandler> submitHandler { get; } = (h, d) => h.OnSubmit(d);

		public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor) {
			if (target == null || !target.activeInHierarchy) return false;
			var handlers = target.GetComponents<Component>().Where(c => c is T && (!(c is Behaviour b) || b.isActiveAndEnabled)).ToArray();
			foreach (var h in handlers) {
				try { functor((T)(object)h, eventData); }
				catch (System.Exception e) { Debug.LogException(e); }
			}
			return handlers.Length > 0;
		}
	}
}
