/*
 * Keeps ObstacleSpilingLong's behaviour but overrides Init to set its own TriggerMoveLength,
 * MoveRate and AngleRate values.
 */
using UnityEngine;


public class ObstacleSpilingShort : ObstacleSpilingLong
{	
	public override void Init()
	{
        TriggerMoveLength = 60;
        MoveRate = 10f;

        AngleRate = 150f;
	}

	
}
