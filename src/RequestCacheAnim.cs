using UnityEngine;

/// <summary>
/// The waiting animation shown while a request is out, optionally over a mask that stops taps.
/// </summary>
public class RequestCacheAnim : MonoBehaviour
{
    public GameObject Mask;

    public void ShowRequestCacheAnim(bool _state, bool _needMask)
    {
        this.gameObject.SetActive(_state);
        Mask.SetActive(_needMask);
    }
}
