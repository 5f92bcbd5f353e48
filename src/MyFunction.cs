/*
 * Small helpers: a Unix timestamp in seconds, and Transform extensions that replace one axis of
 * local scale or position and keep the other two.
 */
using System;
using UnityEngine;

public static class MyFunction
{
	/// <summary>
	/// Seconds since 1970-01-01 UTC.
	/// </summary>
	public static int ConvertDateTimeInt(DateTime time)
	{
		// Local times are converted to UTC first; the int cast drops fractional seconds.
		return (int)(time.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
	}

	public static void SetLocalScaleX(this Transform t, float x)
	{
		t.localScale = new Vector3(x, t.localScale.y, t.localScale.z);
	}

	public static void SetLocalPositionX(this Transform t, float x)
	{
		t.localPosition = new Vector3(x, t.localPosition.y, t.localPosition.z);
	}
}
