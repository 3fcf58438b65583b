/// <summary>
/// The statistics tracker that CollectManager reports items and users to once it is given one.
/// </summary>
public interface IPGCollect
{
    void OnSelfItem(string _id, string _label);
    void OnUseItem(string _useItemName, string _userItemNum, string _getItemName, string _getItemNum);
    void OnSelfItemOnce(string _id, string _label);
    void UserIdInit(string _uid);
}
