using System;
using System.Collections.Generic;

/// <summary>
/// One PK rival: its level in the current turn and what it has gathered in its run.
/// </summary>
public class PKCurNPC
{
    public class CollectionInfo
    {
        public IDictionary<StudyItemType, CollectionItem> CollectionMap = new Dictionary<StudyItemType, CollectionItem>();
    }

    public int NPCLevel;
    public StatisticsInfo CurStatisticsInfo { get; private set; }
    public CollectionInfo CurCollectionInfo { get; private set; }

    public PKCurNPC()
    {
        Reset();
    }

    public void Reset()
    {
        CurStatisticsInfo = new StatisticsInfo();
        CurCollectionInfo = new CollectionInfo();
    }

    /// <summary>
    /// The rival has run _length metres: what it gathered follows the turn's rates per 100 m.
    /// </summary>
    public void RunTo(float _length, PKLogic.TurnConfig _turn)
    {
        CurStatisticsInfo.Length = _length;
        CurStatisticsInfo.Gold = (int)(_length * _turn.GoldRate / 100f);
        CurStatisticsInfo.MonsterKill = (int)(_length * _turn.KillRate / 100f);
        setCount(StudyItemTool.IsFruit, (int)(_length * _turn.FruitRate / 100f));
        setCount(StudyItemTool.IsNumer, (int)(_length * _turn.NumberRate / 100f));
    }

    /// <summary>
    /// Counts the pickups of one kind under the first collectable of that kind.
    /// </summary>
    private void setCount(Func<StudyItemType, bool> _isKind, int _count)
    {
        foreach (StudyItemType type in Enum.GetValues(typeof(StudyItemType)))
        {
            if (_isKind(type))
            {
                CurCollectionInfo.CollectionMap[type] = new CollectionItem { ItemCount = _count };
                return;
            }
        }
    }
}
