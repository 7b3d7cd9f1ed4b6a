// Small working replacements for the outside scripts that the game uses: PlayerPrefsX, which saves
// arrays in PlayerPrefs (here as one comma-separated string), and stand-ins for the car physics'
// Drivetrain and the follow camera CamSmoothFollow, which hold only what the game reads.
using System;
using System.Globalization;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetIntArray(string key, int[] values) { PlayerPrefs.SetString(key, string.Join(",", values)); }

	public static int[] GetIntArray(string key) { return Array.ConvertAll(Saved(key), int.Parse); }

	public static void SetFloatArray(string key, float[] values)
	{
		PlayerPrefs.SetString(key, string.Join(",", Array.ConvertAll(values, v => v.ToString("R", CultureInfo.InvariantCulture))));
	}

	public static float[] GetFloatArray(string key) { return Array.ConvertAll(Saved(key), s => float.Parse(s, CultureInfo.InvariantCulture)); }

	/// <summary>A missing key gives an empty array.</summary>
	static string[] Saved(string key)
	{
		string saved = PlayerPrefs.GetString(key);
		return saved == "" ? new string[0] : saved.Split(',');
	}
}

public class Drivetrain : MonoBehaviour
{
	public float rpm;
	public int gear;
	public float shiftUpRPM;
}

public class CamSmoothFollow : MonoBehaviour { }
