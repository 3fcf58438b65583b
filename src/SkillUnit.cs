using System.Collections.Generic;

/// <summary>
/// One skill: its description, where X stands for the value, and the value at each hero level.
/// </summary>
public class SkillUnit
{
    public string SkillDesc { get; private set; }
    public IDictionary<int, float> LevelEVMap { get; private set; }

    /// <summary>
    /// _levelValues lists the values of levels 1, 2, ... separated by commas.
    /// </summary>
    public SkillUnit(string _desc, string _levelValues)
    {
        SkillDesc = _desc;
        LevelEVMap = new Dictionary<int, float>();
        string[] values = _levelValues.Split(',');
        for (int i = 0; i < values.Length; i++)
        {
            LevelEVMap.Add(i + 1, float.Parse(values[i], System.Globalization.CultureInfo.InvariantCulture));
        }
    }
}
