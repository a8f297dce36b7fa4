/*
 * Routes every saved setting through ObscuredPrefs. Each static method forwards its key and value
 * unchanged and returns the library's result, so callers use the same key-based calls as
 * PlayerPrefs.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class PrefsWrapper : MonoBehaviour 
{
	public static bool HasKey( string key )
	{
		return ObscuredPrefs.HasKey( key );
	}

	public static void SetInt( string key, int value )
	{
		ObscuredPrefs.SetInt( key, value );
	}

	public static void SetString( string key, string value )
	{
		ObscuredPrefs.SetString( key, value );
	}

	public static void SetFloat( string key, float value )
	{
		ObscuredPrefs.SetFloat( key, value );
	}

	public static void SetDouble( string key, double value )
	{
		ObscuredPrefs.SetDouble( key, value );
	}		

	public static int GetInt( string key )
	{
		return ObscuredPrefs.GetInt( key );
	}

	public static string GetString( string key )
	{
		return ObscuredPrefs.GetString( key );
	}

	/// <summary>
	/// Returns defaultValue when the key has no stored value.
	/// </summary>
	public static string GetString( string key, string defaultValue )
	{
		return ObscuredPrefs.GetString( key, defaultValue );
	}

	public static float GetFloat( string key )
	{
		return ObscuredPrefs.GetFloat( key );
	}

	public static double GetDouble( string key )
	{
		return ObscuredPrefs.GetDouble( key );
	}

	/// <summary>
	/// Persists values written through the setters above.
	/// </summary>
	public static void Save()
	{
		ObscuredPrefs.Save();
	}

	public static void DeleteAll()
	{
		ObscuredPrefs.DeleteAll();
	}
}
