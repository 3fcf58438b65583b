using UnityEngine;

/// <summary>
/// Plays a hero model's animations.
/// </summary>
[RequireComponent(typeof(Animation))]
public class DynamicAnimControl4Hero : MonoBehaviour
{
    public void CrossFade(string _anim)
    {
        GetComponent<Animation>().CrossFade(_anim);
    }
}
