/*
 * Reads one pointer as a phase and a position, using the left mouse button in the editor and the
 * first touch elsewhere. It can convert that position through a camera to world or viewport space.
 */
using UnityEngine;

public static class TapUtility
{
	/// <summary>
	/// 現在のタッチ有無と状態を取得する
	/// </summary>
	/// <returns>タッチ情報</returns>
	public static TouchInfo GetTouchInfo()
	{
		if (Application.isEditor)
		{
			// Down is tested before held because GetMouseButton is also true on the frame the
			// button goes down.
			if (Input.GetMouseButtonDown(0))
			{
				return TouchInfo.Began;
			}
			else if (Input.GetMouseButton(0))
			{
				return TouchInfo.Moved;
			}
			else if (Input.GetMouseButtonUp(0))
			{
				return TouchInfo.Ended;
			}
		}
		else
		{
			if (Input.touchCount > 0)
			{
				Touch touch = Input.GetTouch(0);
				// The phase is cast by its numeric value, so TouchInfo's members must line up with
				// TouchPhase's.
				return (TouchInfo)touch.phase;
			}
			else
			{
				return TouchInfo.None;
			}
		}
		return TouchInfo.None;
	}

    /// <summary>
    /// Last device touch position, set only in GetTouchPosition.
    /// </summary>
    private static Vector2 TouchPos = Vector2.zero;

	/// <summary>
	/// タッチしている座標を取得する
	/// </summary>
	/// <returns>タッチ開始座標</returns>
	public static Vector2 GetTouchPosition()
	{

		if (Application.isEditor)
		{
			if (GetTouchInfo() != TouchInfo.None)
			{
				return Input.mousePosition;
			}
		}
		else
		{
			if (Input.touchCount > 0)
			{
				TouchPos = Input.GetTouch(0).position;
				return TouchPos;
			}
		}
		// This (0, 0) looks the same as a touch at the bottom-left corner.
		return Vector2.zero;
	}

	/// <summary>
	/// ワールド座標に変換したタッチポジションを取得する
	/// </summary>
	/// <returns>タッチ座標</returns>
	/// <param name="targetCamera">タッチ座標の計算に使用するカメラ</param>
	public static Vector2 GetTouchWorldPosition(Camera targetCamera)
	{
		return targetCamera.ScreenToWorldPoint(GetTouchPosition());
	}

	/// <summary>
	/// Viewportに変換したタッチポジションを取得する
	/// </summary>
	/// <returns>(0, 0)が左下、(1, 1)が右上。カメラ外なら1より大きくなったりマイナスになったりする</returns>
	/// <param name="targetCamera">タッチ座標の計算に使用するカメラ</param>
	public static Vector2 GetTouchViewportPosition(Camera targetCamera)
	{
		var wPos = GetTouchWorldPosition(targetCamera);
		return targetCamera.WorldToViewportPoint(wPos);
	}

	/// <summary>
	/// ２点間の移動座標を取得する
	/// </summary>
	/// <returns>移動距離</returns>
	/// <param name="basePos">基準点</param>
	/// <param name="currentPos">現在の座標</param>
	public static Vector2 GetDistance(Vector2 basePos, Vector2 currentPos)
	{
		// Base (100, 200) and current (130, 180) give (30, -20).
		return currentPos - basePos;
	}

}
