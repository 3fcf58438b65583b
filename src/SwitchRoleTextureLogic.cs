/*
 * A non-empty textureBackLst marks a flash in progress. SwitchTexture saves each material's
 * texture and swaps it, and Reset, run by Invoke after FlashTime, writes the saved textures back.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Flashes the hurt hero with its RoleTexture.Texture2Change for FlashTime seconds, then puts its
/// textures back (kept in renderer-then-material order).
/// </summary>
public class SwitchRoleTextureLogic : MonoBehaviour
{
    public static SwitchRoleTextureLogic m_pIns = null;
    public float FlashTime = 0.8f;
    private readonly List<Texture> textureBackLst = new List<Texture>();
    private IList<Renderer> renderLst;

    void Awake()
    {
        m_pIns = this;
    }

    public void SwitchTexture()
    {
        // Skips the flash if one is already running or the hero is dashing.
        if (textureBackLst.Count > 0 || RoleControl.m_pIns.m_bDash) return;
        var roleTexture = RoleRunLogic.m_pIns.ModelLogicObj.CurrentModel.GetComponent<RoleTexture>();
        renderLst = roleTexture.GetModelRendererLst();
        foreach (var render in renderLst)
            foreach (var material in render.materials)
            {
                textureBackLst.Add(material.mainTexture);
                material.mainTexture = roleTexture.Texture2Change;
            }
        Invoke("Reset", FlashTime);
    }

    public void Reset()
    {
        // Cancels the pending timed Reset, so an early call does not restore twice.
        CancelInvoke();
        int count = 0;
        if (textureBackLst.Count > 0)
            foreach (var render in renderLst)
                foreach (var material in render.materials) material.mainTexture = textureBackLst[count++];
        textureBackLst.Clear();
    }
}
