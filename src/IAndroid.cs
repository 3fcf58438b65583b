using UnityEngine;

/// <summary>
/// The platform's Java side: the game's activity that SDK calls go to.
/// </summary>
public interface IAndroid
{
    AndroidJavaObject Content { get; }
}
