using UnityEngine;

/// <summary>
/// Makes a road's section: the road art with the road's obstacles and pickups laid on its lanes.
/// An item's tag says what it is: an item box is tagged with its ItemType name (laid only while
/// RoleLogic.BeCanCreateItem), a collectable with its StudyItemType name.
/// </summary>
public static class SectionFactory
{
    public const float NORMAL_SECTION_LENGTH = 30f;

    public static GameObject CreateSection(RoadID _road, float _z, out SectionInfo _info)
    {
        var roads = RoadInfoManager.GetSingleton();
        _info = new SectionInfo(SectionType.Normal);
        var section = Object.Instantiate(roads.GetPrefab("Road/" + RoadShapeType.Normal));
        section.name = _road.ToString();
        section.transform.position = new Vector3(0, 0, _z);
        section.transform.localScale = _info.m_localScale;
        foreach (var item in roads.GetRoadItems(_road))
        {
            // A road is long enough for its farthest item.
            _info.m_length = Mathf.Max(_info.m_length, float.Parse(item[3], System.Globalization.CultureInfo.InvariantCulture) + 3f);
            if (ItemLogic.ItemType.GetTypeByName(item[1]) > 0 && !RoleLogic.m_pIns.BeCanCreateItem((int)_road)) continue;
            var obj = Object.Instantiate(roads.GetPrefab(item[0]));
            obj.tag = item[1];
            if (obj.GetComponent<BaoZhen>() != null) obj.layer = Common.COIN_LAYER;
            obj.transform.parent = section.transform;
            obj.transform.localPosition = new Vector3(int.Parse(item[2]) * Common.LANE_WIDTH, 0, float.Parse(item[3], System.Globalization.CultureInfo.InvariantCulture));
            var studyItem = obj.GetComponent<StudyItem>();
            if (studyItem != null) studyItem.ItemType = item[1].Convert2EnumType<StudyItemType>();
            if (item[1] == "RoadSideMonster") RoadSideMonsterManager.m_pIns.AddMonster(obj);
        }
        return section;
    }
}
