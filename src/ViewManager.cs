using UnityEngine;

/// <summary>
/// A view of TItem data shown as TView rows; nothing in the game reads one yet beyond its instance.
/// </summary>
public class ViewManager<TItem, TView> : MonoBehaviour
{
}
