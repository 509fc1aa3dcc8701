using UnityEngine;
using InControl;

namespace BasicExample
{
	public class CubeController : MonoBehaviour
	{
		void Update()
		{
			var inputDevice = InputManager.ActiveDevice;
			transform.Rotate( Vector3.down, 500.0f * Time.deltaTime * inputDevice.LeftStickX );
			transform.Rotate( Vector3.right, 500.0f * Time.deltaTime * inputDevice.LeftStickY );
		}
	}
}
