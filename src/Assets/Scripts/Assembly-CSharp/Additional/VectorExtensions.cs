/*
 * Small helpers for Vector3 and Quaternion: swapping the y part or the x and z parts between two
 * vectors, a random XZ offset, parsing a vector from text, and a random turn about the up axis.
 */
using System.Globalization;
using UnityEngine;

public static class VectorExtensions
{
	public static Vector3 XZ(this Vector3 vector, Vector3 y)
	{
		return new Vector3(vector.x, y.y, vector.z);
	}

	public static Vector3 Y(this Vector3 vector, Vector3 xz)
	{
		return new Vector3(xz.x, vector.y, xz.z);
	}

	public static Vector3 RandomizeXZ(this Vector3 vector, float range)
	{
		return vector + new Vector3(Random.Range(-range, range), 0f, Random.Range(-range, range));
	}

	public static Vector3 Vector3FromString(this string text)
	{
		// Takes a string such as (1.5, 0, -2): the parentheses are trimmed and each
		// comma-separated part is parsed in invariant culture.
		string[] values = text.Trim('(', ')').Split(',');
		return new Vector3(float.Parse(values[0], CultureInfo.InvariantCulture),
			float.Parse(values[1], CultureInfo.InvariantCulture),
			float.Parse(values[2], CultureInfo.InvariantCulture));
	}
}

public static class QuaternionExtensions
{
	public static Quaternion RandomYRotation()
	{
		return Quaternion.Euler(0f, Random.Range(0f, 360f), 0f);
	}
}
