using UnityEngine;

/// <summary>
/// Attaching this script to a camera will make it render into the specified widget such as a texture.
/// </summary>

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
	public Camera sourceCamera;
	public Transform topLeft;
	public Transform bottomRight;
	public float fullSize = 1f;

	Camera mCam;

	/// <summary>
	/// Falls back to the main camera when no source camera is assigned.
	/// </summary>
	void Start() { mCam = camera; if (sourceCamera == null) sourceCamera = Camera.main; }

	void LateUpdate()
	{
		if (topLeft != null && bottomRight != null)
		{
			// Both corners are projected through the source camera, so the viewport follows them
			// as they move.
			Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
			Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

			// Normalized viewport rect whose origin is the bottom edge. On 800x600 with tl
			// (100,500) and br (300,200), this gives (0.125, 0.333, 0.25, 0.5).
			Rect rect = new Rect(
				tl.x / Screen.width,
				br.y / Screen.height,
				(br.x - tl.x) / Screen.width,
				(tl.y - br.y) / Screen.height);

			float size = fullSize * rect.height;

			// Only assigned when changed.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != size) mCam.orthographicSize = size;
		}
	}
}
