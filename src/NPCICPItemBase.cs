/// <summary>
/// An item the PK rival uses in its run; _type is its ItemType and _effectValue its duration, which
/// the subclasses keep.
/// </summary>
public class NPCICPItemBase
{
    protected PKControl pkControl;

    public NPCICPItemBase(int _type, float _effectValue)
    {
    }

    public virtual void BeginItem(PKControl _pk)
    {
        pkControl = _pk;
    }

    public virtual void EndItem() { }

    public virtual void Update() { }
}
