using UnityEngine;

/// <summary>
/// The lottery item's state; its level rises with each upgrade bought in the shop.
/// </summary>
public class LotteryManager : MonoBehaviour
{
    public static LotteryManager m_pIns;

    public class LotteryRunningData
    {
        public int Level
        {
            get { return LocalInfoLogic.m_pIns.GetInt("LotteryLevel", 0); }
        }

        public void Upgrade()
        {
            LocalInfoLogic.m_pIns.SetInt("LotteryLevel", Level + 1);
        }
    }

    public readonly LotteryRunningData LRunningData = new LotteryRunningData();

    void Awake()
    {
        m_pIns = this;
    }
}
