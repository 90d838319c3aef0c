using UnityEngine;

namespace Ralnerel.Util
{
	/// <summary>
	/// Spinning progress indicator shown while a web image or page loads.
	/// </summary>
	public class WebviewProgress : MonoBehaviour
	{
		public float degreesPerSecond = 360f;

		void Update()
		{
			transform.Rotate(0f, 0f, -degreesPerSecond * Time.deltaTime);
		}
	}
}
