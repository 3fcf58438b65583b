using UnityEngine;

/// <summary>
/// An obstacle on the road. The hero takes the HP of RoleControl.tagHitHpMap for its tag.
/// </summary>
public abstract class ObstacleBase : MonoBehaviour
{
    /// <summary>The object hidden when the obstacle is knocked away.</summary>
    public GameObject ThisRoot
    {
        get { return gameObject; }
    }

    void Start()
    {
        Init();
    }

    public virtual void Init() { }
}
