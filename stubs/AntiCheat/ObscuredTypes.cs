// Stand-in for CodeStage Anti-Cheat Toolkit (ObscuredTypes): plain values and plain prefs, no encryption.
using System;
using System.Globalization;
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable]
    public struct ObscuredInt : IEquatable<ObscuredInt>
    {
        /// <summary>
        /// Kept as a plain int, so memory and the serialized field hold the real number; the
        /// toolkit's ObscuredInt stores it only encrypted, together with its key.
        /// </summary>
        [SerializeField] private int value;

        public ObscuredInt(int value) { this.value = value; }
        public static implicit operator ObscuredInt(int v) { return new ObscuredInt(v); }
        public static implicit operator int(ObscuredInt o) { return o.value; }
        public static ObscuredInt operator ++(ObscuredInt o) { return new ObscuredInt(o.value + 1); }
        public bool Equals(ObscuredInt other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredInt o ? Equals(o) : obj is int i && i == value; }
        public override int GetHashCode() { return value.GetHashCode(); }
        public override string ToString() { return value.ToString(); }
    }

    [Serializable]
    public struct ObscuredDouble : IEquatable<ObscuredDouble>
    {
        [SerializeField] private double value;

        public ObscuredDouble(double value) { this.value = value; }
        public static implicit operator ObscuredDouble(double v) { return new ObscuredDouble(v); }
        public static implicit operator double(ObscuredDouble o) { return o.value; }
        public bool Equals(ObscuredDouble other) { return value.Equals(other.value); }
        public override bool Equals(object obj) { return obj is ObscuredDouble o ? Equals(o) : obj is double d && d.Equals(value); }
        public override int GetHashCode() { return value.GetHashCode(); }
    }

    [Serializable]
    public struct ObscuredString : IEquatable<ObscuredString>
    {
        [SerializeField] private string value;

        public ObscuredString(string value) { this.value = value; }
        public static implicit operator ObscuredString(string v) { return new ObscuredString(v); }
        public static implicit operator string(ObscuredString o) { return o.value; }
        public bool Equals(ObscuredString other) { return value == other.value; }
        public override bool Equals(object obj) { return obj is ObscuredString o ? Equals(o) : obj is string s && s == value; }
        public override int GetHashCode() { return value == null ? 0 : value.GetHashCode(); }
    }

    /// <summary>
    /// Keys and values reach PlayerPrefs unchanged, so SetInt here and PlayerPrefs.GetInt read each
    /// other's data; the toolkit's ObscuredPrefs encrypts both key and value.
    /// </summary>
    public static class ObscuredPrefs
    {
        public static bool HasKey(string key) { return PlayerPrefs.HasKey(key); }
        public static int GetInt(string key, int defaultValue = 0) { return PlayerPrefs.GetInt(key, defaultValue); }
        public static void SetInt(string key, int value) { PlayerPrefs.SetInt(key, value); }
        public static float GetFloat(string key, float defaultValue = 0f) { return PlayerPrefs.GetFloat(key, defaultValue); }
        public static void SetFloat(string key, float value) { PlayerPrefs.SetFloat(key, value); }
        public static string GetString(string key) { return PlayerPrefs.GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return PlayerPrefs.GetString(key, defaultValue); }
        public static void SetString(string key, string value) { PlayerPrefs.SetString(key, value); }
        public static void Save() { PlayerPrefs.Save(); }
        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }

        public static double GetDouble(string key, double defaultValue = 0)
        {
            double v;
            return double.TryParse(PlayerPrefs.GetString(key, ""), NumberStyles.Float, CultureInfo.InvariantCulture, out v) ? v : defaultValue;
        }

        public static void SetDouble(string key, double value)
        {
            PlayerPrefs.SetString(key, value.ToString("R", CultureInfo.InvariantCulture));
        }
    }
}
