/*
 * Temporarily reskins an NPC's model materials, either with a short texture flash or with a
 * semi-transparent covered look, and later puts the originals back. The originals are saved in
 * flat lists, one entry per material across all non-null renderers in list order. Restoring
 * therefore needs the same renderer list with the same material counts. A non-empty TextureBackLst
 * means a swap is active; a non-empty ShaderBackLst means the covered look is active. Every backup
 * first undoes any active swap through Reset.
 */
using System.Collections.Generic;
using UnityEngine;

public class NPCSwitchRoleTextureLogic
{
    PKControl npc;

    /// <summary>
    /// Original main textures, one per material, in renderer-then-material order.
    /// </summary>
    public List<Texture> TextureBackLst;

    Shader shader;
	public List<Shader> ShaderBackLst;
	public List<Color> ColorBackLst;

    public NPCSwitchRoleTextureLogic(PKControl _npc)
    {
        TextureBackLst = new List<Texture>();
        this.npc = _npc;
        shader = Shader.Find("Transparent/Diffuse");
		ShaderBackLst = new List<Shader>();
		ColorBackLst = new List<Color>();
    }
	/// <summary>
	/// Reset runs first so the previous swap is undone and the lists start empty before new
	/// originals are appended.
	/// </summary>
	public void BackUp(IList<Renderer> _renderLst, Texture _texture)
	{
		Reset();
		for (int ii = 0, count = 0; ii < _renderLst.Count; ii++)
		{
			var render = _renderLst[ii];

			if (null == render)
			{
				continue;
			}

			for (int jj = 0; jj < render.materials.Length; jj++, count++)
			{
                TextureBackLst.Add(render.materials[jj].mainTexture);
                render.materials[jj].mainTexture = _texture;
            }

		}

	}

    /// <summary>
    /// Entries are read back through one running index across renderers. Null renderers are skipped
    /// just as in BackUp, so the positions stay in line.
    /// </summary>
    public void Restore(IList<Renderer> _renderLst)
    {
        if (TextureBackLst.Count <= 0)
        {
            return;
        }

        for (int ii = 0, count = 0; ii < _renderLst.Count; ii++)
        {
            var render = _renderLst[ii];

            if (null == render)
            {
                continue;
            }

            for (int jj = 0; jj < render.materials.Length; jj++, count++)
            {
                render.materials[jj].mainTexture = TextureBackLst[count];
            }
        }
        TextureBackLst.Clear();

    }

    /// <summary>
    /// Does nothing while a swap is already active or the NPC is dashing. Otherwise it swaps in
    /// Texture2Change and schedules the restore for 0.8 seconds later.
    /// </summary>
    public void SwitchTexture()
    {
		if (TextureBackLst.Count > 0 || npc.BeInDash)
		{
			return;
		}
        RoleTexture roleInfo = npc.CurRoleTexture;
        BackUp(roleInfo.GetModelRendererLst(), roleInfo.Texture2Change);
        RestoreTexture();
    }

    public void RestoreTexture()
    {
        RoleControl.m_pIns.StartCoroutine(restoreTexture(0.8f));
    }
    /// <summary>
    /// The wait runs as a coroutine on RoleControl.m_pIns, so the restore happens on a later frame.
    /// </summary>
    System.Collections.IEnumerator restoreTexture(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        // A covered look that came in meanwhile is left to its own full restore.
        if (ShaderBackLst.Count == 0) restoreTexture();
    }
    void restoreTexture()
    {
        RoleTexture roleInfo = npc.CurRoleTexture;
        Restore(roleInfo.GetModelRendererLst());
    }

    //-- 规定技能开始时调用
    public void BeforeDash()
    {
        // The covered look takes priority because it also changed shaders and colours. A plain
        // texture flash needs only its textures put back.
        if (ShaderBackLst.Count > 0)
        {
            restoreAll();
        }
        else if (TextureBackLst.Count > 0)
        {
            restoreTexture();
        }
    }

    public void Reset()
    {
        BeforeDash();
    }

    public void RestoreAll(float _timeDelay = 0.0f)
    {
        RoleControl.m_pIns.StartCoroutine(restoreAll(_timeDelay));
    }

    /// <summary>
    /// Uses the same guard as SwitchTexture, then applies the covered look and marks the NPC as
    /// covered.
    /// </summary>
    public void SwitchTextureWhenBeCovered()
    {
		if (TextureBackLst.Count > 0 || npc.BeInDash)
		{
			return;
		}
        RoleTexture roleInfo = npc.CurRoleTexture;
		BackUpAll(roleInfo.GetModelRendererLst(), roleInfo.TextureWhenBeCovered);
        npc.BeCovered = true;
    }

    System.Collections.IEnumerator restoreAll(float _delay)
    {
        yield return new WaitForSeconds(_delay);
        restoreAll();
    }
    /// <summary>
    /// Puts the originals back and clears the NPC's covered flag.
    /// </summary>
    void restoreAll()
    {
        RoleTexture roleInfo = npc.CurRoleTexture;
        RestoreAll(roleInfo.GetModelRendererLst());//restore the colour of role
        if (npc.BeCovered)
        {
            npc.BeCovered = false;
        }
    }
    /// <summary>
    /// Besides the texture, each material gets the Transparent/Diffuse shader found in the
    /// constructor.
    /// </summary>
    public void BackUpAll(IList<Renderer> _renderLst, Texture _texture)
    {
        Reset();
        for (int ii = 0, count = 0; ii < _renderLst.Count; ii++)
        {
            var render = _renderLst[ii];

            if (null == render)
            {
                continue;
            }

            for (int jj = 0; jj < render.materials.Length; jj++, count++)
            {
                TextureBackLst.Add(render.materials[jj].mainTexture);
                ShaderBackLst.Add(render.materials[jj].shader);

                render.materials[jj].mainTexture = _texture;
                render.materials[jj].shader = shader;
                // Only materials with a _Color property have a colour saved and are tinted white
                // at 0.3 alpha.
                if (render.materials[jj].HasProperty("_Color"))
                {
                    ColorBackLst.Add(render.materials[jj].color);
                    render.materials[jj].color = new Color(1f, 1f, 1f, 0.3f);
                }
            }

        }

    }

    public void RestoreAll(IList<Renderer> _renderLst)
    {
        // With no textures saved there is nothing to map back, so the shader and colour lists are
        // just emptied to leave no covered state behind.
        if (TextureBackLst.Count <= 0)
        {
            ShaderBackLst.Clear();
            ColorBackLst.Clear();
            return;
        }

        for (int ii = 0, count = 0; ii < _renderLst.Count; ii++)
        {
            var render = _renderLst[ii];

            if (null == render)
            {
                continue;
            }

            for (int jj = 0; jj < render.materials.Length; jj++, count++)
            {
                render.materials[jj].mainTexture = TextureBackLst[count];
                render.materials[jj].shader = ShaderBackLst[count];
                if (render.materials[jj].HasProperty("_Color"))
                {
                    render.materials[jj].color = ColorBackLst[count];
                }
            }
        }
        TextureBackLst.Clear();
        ShaderBackLst.Clear();
        ColorBackLst.Clear();
    }
}
