using UnityEngine;

/// <summary>
/// 车
/// </summary>
public class ObstacleStillCar : ObstacleFlowerBed
{	
}
