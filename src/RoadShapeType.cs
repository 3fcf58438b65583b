/// <summary>
/// The shape of a road; each names its section prefab Resources/Road/&lt;shape&gt;.
/// </summary>
public enum RoadShapeType
{
    Normal = 0,
}
