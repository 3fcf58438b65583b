/*
 * Wraps Unity PlayerPrefs so that each key and value passes through an encoding step on the way in
 * and a matching decoding step on the way out. Floats are kept as encoded strings rather than
 * native floats.
 */
using UnityEngine;
using System;
/// <summary>
/// 使用数据加密方式【ExMethod.Base64Encry】存取数据
/// </summary>
public class PGPlayerPrefs
{
    public static void SetInt(string key, int value)
    {
        PlayerPrefs.SetInt(key.Base64Encry(), value.IntEncry());
    }

    public static int GetInt(string key, Int32 defaulInt )
    {
        // The default is encoded like stored data, so the single decode on the result treats a
        // missing key the same way as a stored one.
        return PlayerPrefs.GetInt(key.Base64Encry(), defaulInt.IntEncry()).IntDecry();
    }

    public static void SetString(string key, string value)
    {
        PlayerPrefs.SetString(key.Base64Encry(), value.Base64Encry());
    }

    public static string GetString(string key, string defaulStr)
    {
        return PlayerPrefs.GetString(key.Base64Encry(), defaulStr.Base64Encry()).Base64Decry();
    }

    public static void SetFloat(string key, float value)
    {
        PlayerPrefs.SetString(key.Base64Encry(), value.ToString().Base64Encry());
    }

    public static float GetFloat(string key, float defaulFloat)
    {
        string result = PlayerPrefs.GetString(key.Base64Encry(), defaulFloat.ToString().Base64Encry()).Base64Decry();
        return float.Parse(result);
    }

    public static bool HasKey(string key)
    {
        return PlayerPrefs.HasKey(key.Base64Encry());
    }

    public static void DeleteKey(string key)
    {
        PlayerPrefs.DeleteKey(key.Base64Encry());
    }

    public static void DeleteAll()
    {
        // Clears every PlayerPrefs entry, including ones not written through this class.
        PlayerPrefs.DeleteAll();
    }
}
