// Stand-in for FingerGestures (touch gesture library): turns Input.touches into OnTap / OnSwipe messages.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sent with OnTap.
/// </summary>
public class TapGesture
{
}

/// <summary>
/// Sent with OnSwipe: the direction of the drag.
/// </summary>
public class SwipeGesture
{
	public FingerGestures.SwipeDirection Direction;
}

/// <summary>
/// Reads touches each frame and sends OnTap or OnSwipe to its own object when a touch ends.
/// </summary>
public class FingerGestures : MonoBehaviour
{
	public enum SwipeDirection { Right, Left, Up, Down, UpperLeftDiagonal, UpperRightDiagonal, LowerRightDiagonal, LowerLeftDiagonal }

	public delegate bool GlobalTouchFilterDelegate(int fingerIndex, Vector2 position);

	/// <summary>
	/// A touch whose start any of these refuses is ignored.
	/// </summary>
	public static event GlobalTouchFilterDelegate GlobalTouchFilter;

	// 45-degree sectors counter-clockwise from the right, screen y up.
	private static readonly SwipeDirection[] s_Sectors = { SwipeDirection.Right, SwipeDirection.UpperRightDiagonal, SwipeDirection.Up, SwipeDirection.UpperLeftDiagonal,
		SwipeDirection.Left, SwipeDirection.LowerLeftDiagonal, SwipeDirection.Down, SwipeDirection.LowerRightDiagonal };

	private Dictionary<int, Vector2> m_Starts = new Dictionary<int, Vector2>();

	private void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			Vector2 start;
			if (touch.phase == TouchPhase.Began)
			{
				m_Starts[touch.fingerId] = touch.position;
				if (GlobalTouchFilter != null)
				{
					foreach (GlobalTouchFilterDelegate filter in GlobalTouchFilter.GetInvocationList())
					{
						if (!filter(touch.fingerId, touch.position))
						{
							m_Starts.Remove(touch.fingerId);
							break;
						}
					}
				}
			}
			else if (touch.phase == TouchPhase.Ended && m_Starts.TryGetValue(touch.fingerId, out start))
			{
				m_Starts.Remove(touch.fingerId);
				float dx = touch.position.x - start.x, dy = touch.position.y - start.y;
				if (dx * dx + dy * dy < 30 * 30)
				{
					SendMessage("OnTap", new TapGesture(), SendMessageOptions.DontRequireReceiver);
				}
				else
				{
					int sector = ((int)MathF.Round(MathF.Atan2(dy, dx) * 4 / MathF.PI) + 8) % 8;
					SendMessage("OnSwipe", new SwipeGesture { Direction = s_Sectors[sector] }, SendMessageOptions.DontRequireReceiver);
				}
			}
		}
	}
}
