using System;
using UnityEngine;

public enum SWIPE_DIRECTION
{
	SD_LEFT,
	SD_RIGHT,
}

/// <summary>
/// Follows a touch from Began to Ended. A long enough swipe goes to the method set, or, where none
/// is set, dashes the hero along it.
/// </summary>
[System.Serializable]
public class SwipeControl : MonoBehaviour
{
	public float minSwipeLength = 50;

	private Action<SWIPE_DIRECTION> methodToCall;
	private Vector2 startPosition;
	private bool tracking;

	public virtual void SetMethodToCall(Action<SWIPE_DIRECTION> method)
	{
		methodToCall = method;
	}

	public virtual void Update()
	{
		if (Input.touches.Length == 0) return;
		Touch touch = Input.touches[0];
		if (touch.phase == TouchPhase.Began)
		{
			startPosition = touch.position;
			tracking = true;
		}
		else if (touch.phase == TouchPhase.Ended && tracking)
		{
			tracking = false;
			Vector2 swipe = touch.position - startPosition;
			if (swipe.magnitude < minSwipeLength) return;
			if (methodToCall != null)
			{
				methodToCall(swipe.x < 0 ? SWIPE_DIRECTION.SD_LEFT : SWIPE_DIRECTION.SD_RIGHT);
			}
			else
			{
				Mitarix_Hero hero = (Mitarix_Hero)GameObject.Find("Hero").GetComponent(typeof(Mitarix_Hero));
				EpicFlailInputManager.instance.setLastTouchPosition(Camera.main.ScreenToWorldPoint(touch.position));
				hero.dashAtAngle(swipe);
			}
		}
	}
}
