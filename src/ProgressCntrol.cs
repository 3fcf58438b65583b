/// <summary>
/// How far an item used in the run has worked: its condition grows (AddCondition) until it reaches
/// the item's EffectValue.
/// </summary>
public class ProgressCntrol
{
    private readonly float total;
    private float condition;
    private bool finished;

    public ProgressCntrol(int _itemType, float _effectValue)
    {
        total = _effectValue;
    }

    public void AddCondition(float _deltaCondition)
    {
        condition += _deltaCondition;
    }

    /// <summary>
    /// Adds _delta and ends the progress once it is full.
    /// </summary>
    public void Update(float _delta)
    {
        AddCondition(_delta);
        if (IsEnd()) Finish();
    }

    public bool IsEnd()
    {
        return condition >= total;
    }

    public void Finish()
    {
        finished = true;
    }

    public bool IsFinish()
    {
        return finished;
    }
}
