using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A hero model's renderers (its suit parts with them) and the textures it shows when hit or
/// covered.
/// </summary>
public class RoleTexture : MonoBehaviour
{
    public Texture Texture2Change;
    public Texture TextureWhenBeCovered;
    private List<Renderer> rendererLst;

    public IList<Renderer> GetModelRendererLst()
    {
        if (rendererLst == null) rendererLst = new List<Renderer>(GetComponentsInChildren<Renderer>(true));
        return rendererLst;
    }

    /// <summary>
    /// A new suit brings new parts: the renderers are found again.
    /// </summary>
    public void SwitchCloth(HeroSuitManager _suit)
    {
        rendererLst = null;
    }
}
