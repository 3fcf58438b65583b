using UnityEngine;

/// <summary>
/// 柳树: comes at the hero swinging AngleRate degrees a second.
/// </summary>
public class ObstacleSpilingLong : ObstacleMove
{
    public float AngleRate;

    public override void Init()
    {
        TriggerMoveLength = 60;
        MoveRate = 8f;
        AngleRate = 100f;
    }

    protected override void Update()
    {
        base.Update();
        if (IsMoving) transform.Rotate(0, 0, AngleRate * Time.deltaTime);
    }
}
