using UnityEngine;
using MyDebug;

/// <summary>
/// 车
/// </summary>
public class ObstacleStillCar : ObstacleFlowerBed
{	
}
