using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lists a gift's awards: one copy of AwardItem (an icon with a count label under it) per award.
/// </summary>
public class GiftAwardLogic : MonoBehaviour
{
    public GameObject AwardItem;
    /// <summary>The "got" title, shown when the awards were just given rather than offered.</summary>
    public GameObject GotTitleObj;
    IDictionary<ChipType, int> awardMap;
    readonly List<GameObject> items = new List<GameObject>();

    public void Bind(IDictionary<ChipType, int> _map)
    {
        awardMap = _map;
    }

    public void InitShow(bool _isGot)
    {
        GotTitleObj.SetActive(_isGot);
        foreach (GameObject item in items)
        {
            Destroy(item);
        }
        items.Clear();
        AwardItem.SetActive(false);
        foreach (var award in awardMap)
        {
            GameObject item = NGUITools.AddChild(AwardItem.transform.parent.gameObject, AwardItem);
            item.SetActive(true);
            UISprite icon = item.GetComponent<UISprite>();
            MailAwardIconTools.m_pIns.SetSprite(ref icon, award.Key, ATTACHICON_TYPE.MAIN);
            item.GetComponentsInChildren<UILabel>(true)[0].SetText("X" + award.Value);
            items.Add(item);
        }
    }
}
