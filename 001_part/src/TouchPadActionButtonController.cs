/// <summary>
/// Places a UI element at a touch point. Start caches the RectTransform and hides the object.
/// updatePosition converts the chosen touch's screen position into the parent's local rectangle
/// space and writes it as the anchored position.
/// </summary>
[System.Serializable]
public class TouchPadActionButtonController : UnityEngine.MonoBehaviour
{
	private UnityEngine.RectTransform rectT;

	public virtual void Start()
	{
		rectT = (UnityEngine.RectTransform)transform.GetComponent(typeof(UnityEngine.RectTransform));

		// Hidden from the start; rectT is cached first so updatePosition can still move it later.
		gameObject.SetActive(false);
	}

	public virtual void updatePosition()
	{
		// Guards getTouchPosition, which indexes the last touch and would throw when there are no
		// touches.
		if (UnityEngine.Input.touches.Length > 0)
		{
			UnityEngine.RectTransform canvasRect = (UnityEngine.RectTransform)transform.parent.GetComponent(typeof(UnityEngine.RectTransform));

			UnityEngine.Vector2 pos = default(UnityEngine.Vector2);
			UnityEngine.Vector2 touchPos = getTouchPosition();

			// A null camera treats the point as belonging to a Screen Space Overlay canvas.
			UnityEngine.RectTransformUtility.ScreenPointToLocalPointInRectangle(canvasRect, touchPos, null, out pos);

			rectT.anchoredPosition = pos;

			print(pos);
		}
	}

	public virtual UnityEngine.Vector2 getTouchPosition()
	{
		// Prefers a touch that began this frame. For example, with touches in phases Moved and
		// Began, index 1 is returned.
		for (int c = 0; c < UnityEngine.Input.touches.Length; c++)
		{
			UnityEngine.Touch touch = UnityEngine.Input.touches[c];
			if (touch.phase == UnityEngine.TouchPhase.Began)
				return UnityEngine.Input.touches[c].position;
		}
		// Falls back to the newest touch when none began this frame.
		return UnityEngine.Input.touches[UnityEngine.Input.touches.Length - 1].position;
	}
}
