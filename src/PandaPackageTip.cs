/// <summary>
/// The panda role package offer.
/// </summary>
public class PandaPackageTip : PopTip
{
    public void Invoke_ClosePandaPackage()
    {
        popPackageLogic.ClosePandaPackage();
        SoundController.m_pIns.PlaySoundByName("Button", false);
    }
}
