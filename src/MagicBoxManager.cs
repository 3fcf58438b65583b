using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// The magic box on the start-item screen: after a watched reward video it gives one start item
/// picked at random.
/// </summary>
public class MagicBoxManager : MonoBehaviour
{
    public static MagicBoxManager m_pIns;
    static readonly int[] boxItems = { ItemType.IBPlane, ItemType.IBMoreHP, ItemType.IBDash };
    GameObject magicBoxEffect;

    void Awake()
    {
        m_pIns = this;
    }

    public void SetMagicBoxEffect(GameObject _effect)
    {
        magicBoxEffect = _effect;
    }

    /// <summary>
    /// The box glows only while reward videos can be shown.
    /// </summary>
    public void ShowSetting()
    {
        magicBoxEffect.SetActive(Singleton<ADStrategy>.Instance.isVideoRevive());
    }

    public void Invoke_RandomMB()
    {
        SoundController.m_pIns.PlaySoundByName("Button", false);
        ALBERIXManager.sharedInstance.DistributeIncentiveVideoAdv((int)IncentiveVideoAdvId.AdvRandomMagicBox);
    }

    public void RandomMB()
    {
        int item = boxItems[Random.Range(0, boxItems.Length)];
        ItemClassManager.m_pIns.GetItem(item);
        ItemBeginPanelLogic.m_pIns.RefreshSurplusNumber();
        CollectInfoManager.instance.FinishBuyItem(ItemType.GetNameByType(item));
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
    }
}
