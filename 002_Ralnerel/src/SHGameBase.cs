using UnityEngine;

/// <summary>
/// Base of the touch games, with the shared input helpers: each tells whether the finger (or the
/// mouse) is pressed, released or held this frame, and gives the ray from the camera through that
/// point.
/// </summary>
public class SHGameBase : MonoBehaviour
{
	/// <summary>
	/// True on the frame of a press.
	/// </summary>
	public static bool GetTouch(Camera cam, out Ray ray)
	{
		ray = cam.ScreenPointToRay(Input.mousePosition);
		return Input.GetMouseButtonDown(0);
	}

	/// <summary>
	/// True on the frame of a release.
	/// </summary>
	public static bool GetTouchRelease(Camera cam, out Ray ray)
	{
		ray = cam.ScreenPointToRay(Input.mousePosition);
		return Input.GetMouseButtonUp(0);
	}

	/// <summary>
	/// True on every frame the press is held.
	/// </summary>
	public static bool GetDrag(Camera cam, out Ray ray)
	{
		ray = cam.ScreenPointToRay(Input.mousePosition);
		return Input.GetMouseButton(0);
	}
}
