// Stand-in for NGUI's UIDraggableCamera: a camera (on the same object) that the finger drags over a list
// of content (rootForBounds), and that tells how far its view has been pulled past the content's end.
using UnityEngine;

public class UIDraggableCamera : MonoBehaviour
{
	public Transform rootForBounds;
	public bool mPressed;

	/// <summary>Finger down (true) or up (false).</summary>
	public void Press(bool pressed) { mPressed = pressed; }

	/// <summary>Moves the camera opposite to the finger; delta is in screen pixels.</summary>
	public void Drag(Vector2 delta)
	{
		Camera cam = GetComponent<Camera>();
		transform.position += (Vector3)(-delta * 2 * cam.orthographicSize / Screen.height);
	}

	// Only y is measured. The content spans the world y of rootForBounds and its active descendants; the view
	// spans the camera's y +- orthographicSize. Result: view top - content top when the top is above it (> 0),
	// view bottom - content bottom when the bottom is below it (< 0), else 0. When the content is shorter
	// than the view it is kept at the view's top, so the result is then always view top - content top.
	public Vector3 CalculateConstrainOffset()
	{
		if (rootForBounds == null) return Vector3.zero;
		float bottom = rootForBounds.position.y, top = bottom;
		Span(rootForBounds, ref bottom, ref top);
		float size = GetComponent<Camera>().orthographicSize, y = transform.position.y;
		float viewTop = y + size, viewBottom = y - size;
		if (top - bottom < 2 * size || viewTop > top) return new Vector3(0, viewTop - top, 0);
		if (viewBottom < bottom) return new Vector3(0, viewBottom - bottom, 0);
		return Vector3.zero;
	}

	static void Span(Transform t, ref float bottom, ref float top)
	{
		foreach (Transform child in t)
		{
			if (!child.gameObject.activeInHierarchy) continue;
			float y = child.position.y;
			if (y < bottom) bottom = y;
			if (y > top) top = y;
			Span(child, ref bottom, ref top);
		}
	}
}
