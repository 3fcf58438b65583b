using UnityEngine;

/// <summary>
/// An obstacle that comes at the hero, at MoveRate, once the hero is within TriggerMoveLength.
/// </summary>
public class ObstacleMove : ObstacleBase
{
    public float TriggerMoveLength;
    public float MoveRate;

    public override void Init()
    {
        TriggerMoveLength = 50;
        MoveRate = 8f;
    }

    protected bool IsMoving
    {
        get
        {
            float ahead = transform.position.z - RoleControl.m_pIns.transform.position.z;
            return !GameUIController.m_pIns.m_PauseGame && ahead > 0f && ahead < TriggerMoveLength;
        }
    }

    protected virtual void Update()
    {
        if (IsMoving) transform.position += Vector3.back * MoveRate * Time.deltaTime;
    }
}
