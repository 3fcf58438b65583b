// SCAFFOLD: declared so that the build can bind; the owner issue writes the real members.
using UnityEngine;

public class ViewManager<TItem, TView> : MonoBehaviour
{
}
