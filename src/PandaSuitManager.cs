/*
 * Applies the hero suit through the base class, then gives the bamboo object the texture at the
 * same 1-based suit index.
 */
using UnityEngine;
using System.Collections.Generic;

public class PandaSuitManager : HeroSuitManager
{
    public List<Texture> BambooText;
    public GameObject BambooObj;

    public override void ChangeSuit(int _index)
    {
        base.ChangeSuit(_index);

        ExMethod.ChangeTex(BambooObj, BambooText[_index - 1]);
    }
}
