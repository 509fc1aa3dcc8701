// Stand-in for the InControl input plugin (not the real InControl): one attached gamepad whose controls the host sets; states are committed at each frame start.
using UnityEngine;

namespace InControl {
	public class InputControl {
		float next, value;
		bool last;
		public void Set(float v) => next = v;
		internal void Commit() { last = IsPressed; value = next; }
		public bool IsPressed => value != 0f;
		public bool WasPressed => IsPressed && !last;
		public static implicit operator float(InputControl control) => control.value;
	}

	public class TwoAxisInputControl {
		internal readonly InputControl x = new InputControl(), y = new InputControl();
		bool last;
		public void Set(Vector2 v) { x.Set(v.x); y.Set(v.y); }
		internal void Commit() { last = IsPressed; x.Commit(); y.Commit(); }
		public Vector2 Vector => new Vector2(x, y);
		public bool IsPressed => x.IsPressed || y.IsPressed;
		public bool WasReleased => !IsPressed && last;
	}

	public class InputDevice {
		public bool IsAttached { get; } = true;
		public InputControl Action1 { get; } = new InputControl();
		public InputControl Action2 { get; } = new InputControl();
		public TwoAxisInputControl LeftStick { get; } = new TwoAxisInputControl();
		public TwoAxisInputControl RightStick { get; } = new TwoAxisInputControl();
		public TwoAxisInputControl DPad { get; } = new TwoAxisInputControl();
		public InputControl LeftStickX => LeftStick.x;
		public InputControl LeftStickY => LeftStick.y;
		internal void Commit() {
			Action1.Commit(); Action2.Commit();
			LeftStick.Commit(); RightStick.Commit(); DPad.Commit();
		}
	}

	public static class InputManager {
		public static InputDevice ActiveDevice { get; internal set; } = new InputDevice();
	}
}
