using UnityEngine;

/// <summary>
/// A collectable on the road (a role chip, a lantern, a fruit, a number): the hero's touch adds it
/// to the run's collection; TriggerEnterHandler tells whoever counts them.
/// </summary>
[RequireComponent(typeof(BoxCollider))]
public class StudyItem : MonoBehaviour
{
    public static event System.Action<StudyItemType, Collider> TriggerEnterHandler;
    public StudyItemType ItemType;

    void Awake()
    {
        GetComponent<Collider>().isTrigger = true;
    }

    void OnTriggerEnter(Collider _other)
    {
        if (TriggerEnterHandler != null) TriggerEnterHandler(ItemType, _other);
        if (!_other.CompareTag(CommonStr.Instance.PlayerStr)) return;
        GameRunningData.m_pIns.CollectionManager.GetRunningItem(ItemType, 1);
        SoundController.m_pIns.PlaySoundByName("GetProp", false);
        gameObject.SetActive(false);
    }
}
