/*
 * Turns a swipe on this widget into part navigation. OnPress stores one entry per touch ID, OnDrag
 * adds each drag delta to that entry's offset, and on release a long enough offset picks a
 * direction.
 */
using UnityEngine;
using System.Collections.Generic;

public class CsPartChangeTouch : MonoBehaviour
{
	CsShowPart csShowPart;
	public float dragThreshold = 30f;
	protected Dictionary<int, TouchInfo> m_TouchList = new Dictionary<int, TouchInfo>();

	protected class TouchInfo
	{
		public Vector2 touchPos;
		public Vector2 touchOffset;
	}

	void Start()
	{
		csShowPart = GameObject.Find("PartSettingManager").GetComponent<CsShowPart>();
	}

	void OnDisable()
	{
		m_TouchList.Clear();
	}

	void OnClick()
	{
	}

	void OnPress(bool isPressed)
	{
		if (isPressed)
		{
			TouchInfo info = new TouchInfo();
			info.touchPos = UICamera.currentTouch.pos;
			info.touchOffset = Vector2.zero;
			// Dictionary.Add throws if this touch ID is already stored. OnDisable clears the table
			// so entries left by an interrupted touch do not carry over.
			m_TouchList.Add(UICamera.currentTouchID, info);
		}
		else
		{
			TouchInfo info;
			if (m_TouchList.TryGetValue(UICamera.currentTouchID, out info))
			{
				// The full offset length is tested, vertical movement included. For example (10,
				// -40) has a length of about 41.2, which passes the 30 default, and its positive x
				// calls PartRightMove.
				if (info.touchOffset.magnitude >= dragThreshold)
				{
					if (info.touchOffset.x > 0f)
						csShowPart.PartRightMove();
					else
						csShowPart.PartLeftMove();
				}
				m_TouchList.Remove(UICamera.currentTouchID);
			}
		}
	}

	void OnDrag(Vector2 delta)
	{
		TouchInfo info;
		if (m_TouchList.TryGetValue(UICamera.currentTouchID, out info))
		{
			// TouchInfo is a class, so adding to info updates the entry held in the dictionary.
			info.touchOffset += delta;
		}
	}
}
