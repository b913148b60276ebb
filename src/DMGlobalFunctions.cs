/*
 * Math and text helpers: a point on a cubic Bezier curve, and a number written with thousands
 * separators.
 */
using UnityEngine;
using System.Globalization;

public static class DMGlobalFunctions
{
	public static Vector3 CalculateCubicBezierPoint(float t, Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3)
	{
		float u = 1.0f - t;

		// At t = 0 this gives p0 and at t = 1 it gives p3; values in between blend all four
		// points.
		return (u * u * u) * p0 + (3.0f * u * u * t) * p1 + (3.0f * u * t * t) * p2 + (t * t * t) * p3;
	}

	// 1234567 -> "1,234,567"
	public static string GetModifiedNumberText(int number)
	{
		return number.ToString("#,0", CultureInfo.InvariantCulture);
	}
}
