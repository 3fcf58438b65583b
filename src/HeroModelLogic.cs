using System.Collections.Generic;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The hero model the run shows: one instance of Resources/Prefabs/Heroes/&lt;hero name&gt; per hero,
/// under the hero, only the current one active, wearing the hero's saved suit.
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
            current.GetComponent<Hero>().HeroType = _heroType;
            setSuits(current.GetComponent<HeroSuitManager>(), _heroType);
            modelMap[_heroType] = current;
        }
        CurrentModel = current;
        CurrentModel.SetActive(true);
        CurrentModel.GetComponent<HeroSuitManager>().ChangeSuit(Singleton<ChangeSuitManager>.Instance.ThisRoleNowSuitIndex(_heroType));
        SetHeroRender();
    }

    /// <summary>
    /// Gives the model its suits: a body texture each (Resources/Textures/Suits/&lt;hero&gt;_&lt;suit&gt;, and
    /// the panda's bamboo one) and a root for each accessory, named after the accessory's prefab.
    /// </summary>
    private void setSuits(HeroSuitManager _suits, int _heroType)
    {
        _suits.RoleType = _heroType;
        var config = Singleton<ChangeSuitManager>.Instance;
        for (int suit = 1; suit <= config.GetRoleSuitNumber(_heroType); suit++)
        {
            _suits.HeroSuitText.Add(Resources.Load<Texture>("Textures/Suits/" + _heroType + "_" + suit));
            (_suits as PandaSuitManager)?.BambooText.Add(Resources.Load<Texture>("Textures/Suits/Bamboo" + suit));
            for (int part = 1; suit > 1 && part <= config.ConfigInfo.SuitConfigInfoMap[_heroType + "_" + suit].ModelNum; part++)
            {
                var partRoot = new GameObject(_suits.HeroSuitNameMap[_heroType + "_" + suit + "_" + part]);
                partRoot.transform.parent = _suits.transform;
                _suits.HeroSuitRoot.Add(partRoot);
            }
        }
    }

    /// <summary>
    /// Shows every part of the current model, the suit parts just put on included.
    /// </summary>
    public void SetHeroRender()
    {
        foreach (var render in CurrentModel.GetComponentsInChildren<Renderer>(true)) render.enabled = true;
    }
}
