using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The hero model the run shows: one instance of Resources/Prefabs/Heroes/&lt;hero name&gt; per hero,
/// under the hero, only the current one active.
/// </summary>
public class HeroModelLogic
{
    private readonly Transform root;
    private readonly Dictionary<int, GameObject> modelMap = new Dictionary<int, GameObject>();
    public GameObject CurrentModel { get; private set; }

    public HeroModelLogic(Transform _root)
    {
        root = _root;
    }

    public void ShowHero(int _heroType)
    {
        foreach (var model in modelMap.Values) model.SetActive(false);
        GameObject current;
        if (!modelMap.TryGetValue(_heroType, out current))
        {
            current = Object.Instantiate(Resources.Load<GameObject>("Prefabs/Heroes/" + HeroType.GetNameByType(_heroType)));
            current.transform.parent = root;
            current.transform.localPosition = Vector3.zero;
            modelMap[_heroType] = current;
        }
        CurrentModel = current;
        CurrentModel.SetActive(true);
        SetHeroRender();
    }

    /// <summary>
    /// Shows every part of the current model, the suit parts just put on included.
    /// </summary>
    public void SetHeroRender()
    {
        foreach (var render in CurrentModel.GetComponentsInChildren<Renderer>(true)) render.enabled = true;
    }
}
