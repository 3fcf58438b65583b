using UnityEngine;

/// <summary>
/// The base of the panels that UILogic registers and brings in.
/// </summary>
public class BaseWin : MonoBehaviour
{
}
