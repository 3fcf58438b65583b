/// <summary>
/// The roads that Resources/Road/RoadInfo.txt and TutorialRoadInfo.txt lay out.
/// </summary>
public enum RoadID
{
    RoadID_Normal_01,
    RoadID_Normal_02,
    RoadID_Normal_03,
    RoadID_Normal_04,
    RoadID_Tutorial_01,
    RoadID_Tutorial_04,
    RoadID_Tutorial_07,
    RoadID_Tutorial_10,
    RoadID_Tutorial_13,
    RoadID_Tutorial_16,
    RoadID_Tutorial_19,
    RoadID_Tutorial_22,
    RoadID_Tutorial_25,
}
