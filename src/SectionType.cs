/// <summary>
/// Kinds of road section; SectionFactory builds Normal ones.
/// </summary>
public enum SectionType
{
    Normal,
}
