// Stand-in for UnityEngine.UI.Button (not the real Unity engine): a submit event runs its onClick listeners.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Button : Behaviour, ISubmitHandler {
		public UnityEvent onClick = new UnityEvent();

		public void OnSubmit(BaseEventData eventData) {
			if (isActiveAndEnabled) onClick.Invoke();
		}
	}
}
