/// <summary>
/// 花坛
/// </summary>
public class ObstacleFlowerBed : ObstacleStill
{
}
