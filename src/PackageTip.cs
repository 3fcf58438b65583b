using UnityEngine;

/// <summary>
/// A gift package offer: its get/buy button until the package is got, then the got mark.
/// </summary>
public class PackageTip : PopTip
{
    public GameObject PackageGetBtn;
    public GameObject PackageGotObj;

    void Awake()
    {
        ShowPackageGet(true);
    }

    public void ShowPackageGet(bool _state)
    {
        PackageGetBtn.SetActive(_state);
        PackageGotObj.SetActive(!_state);
    }
}
