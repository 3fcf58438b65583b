/*
 * Sorts collectables by enum range and sums the counts collected of each kind.
 */
using System.Collections.Generic;

/// <summary>
/// The kinds of collectables: fruits (Apple..Watermelon) and numbers (Number0..Number9).
/// </summary>
public static class StudyItemTool
{
    public static bool IsFruit(StudyItemType _type)
    {
        // The range test depends on the declaration order of StudyItemType.
        return _type >= StudyItemType.Apple && _type <= StudyItemType.Watermelon;
    }

    public static bool IsNumer(StudyItemType _type)
    {
        return _type >= StudyItemType.Number0 && _type <= StudyItemType.Number9;
    }

    public static int GetCollectedFruitNum(IDictionary<StudyItemType, CollectionItem> _map)
    {
        return count(_map, IsFruit);
    }

    public static int GetCollectedNumerNum(IDictionary<StudyItemType, CollectionItem> _map)
    {
        return count(_map, IsNumer);
    }

    private static int count(IDictionary<StudyItemType, CollectionItem> _map, System.Func<StudyItemType, bool> _kind)
    {
        int sum = 0;
        // Example: Apple 2, Pear 1 and Number3 4 give 3 fruits and 4 numbers.
        foreach (var pair in _map) if (_kind(pair.Key)) sum += (int)pair.Value.ItemCount;
        return sum;
    }
}
