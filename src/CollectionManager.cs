using System;
using System.Collections.Generic;

/// <summary>
/// The player's collection: what is kept (saved) and what the current run has picked up.
/// </summary>
public class CollectionManager
{
    public IDictionary<StudyItemType, CollectionItem> PersistantCollectionMap { get; private set; }
    public IDictionary<StudyItemType, CollectionItem> RunningCollectionMap { get; private set; }

    public CollectionManager()
    {
        PersistantCollectionMap = new Dictionary<StudyItemType, CollectionItem>();
        RunningCollectionMap = new Dictionary<StudyItemType, CollectionItem>();
        foreach (StudyItemType type in Enum.GetValues(typeof(StudyItemType)))
        {
            PersistantCollectionMap[type] = new CollectionItem { ItemCount = LocalInfoLogic.m_pIns.GetInt("Collection" + type, 0) };
        }
    }

    /// <summary>
    /// Keeps _count more of a collectable, saved at once.
    /// </summary>
    public void GetItem(StudyItemType _type, int _count)
    {
        CollectionItem item = PersistantCollectionMap[_type];
        item.ItemCount = item.ItemCount + _count;
        LocalInfoLogic.m_pIns.SetInt("Collection" + _type, item.ItemCount);
    }

    /// <summary>
    /// Counts a pickup of the current run.
    /// </summary>
    public void GetRunningItem(StudyItemType _type, int _count)
    {
        CollectionItem item;
        if (!RunningCollectionMap.TryGetValue(_type, out item))
        {
            RunningCollectionMap[_type] = item = new CollectionItem();
        }
        item.ItemCount = item.ItemCount + _count;
    }

    /// <summary>
    /// Keeps what the run picked up and empties the run's map.
    /// </summary>
    public void SumbitAndSave2Local()
    {
        foreach (var pair in RunningCollectionMap)
        {
            GetItem(pair.Key, pair.Value.ItemCount);
        }
        RunningCollectionMap.Clear();
    }
}
