using UnityEngine;

/// <summary>
/// The parent-and-child lottery: a reel of QinZiConfig.SlotAwards that spins down, slows, stops with
/// the drawn award on the pay line and pays it to the player.
/// </summary>
public class QZSlotManager : MonoBehaviour
{
    public static QZSlotManager m_pIns;

    /// <summary>
    /// Seconds at full speed before the reel slows, and the speed it loses per second then.
    /// </summary>
    const float SPIN_TIME = 1.5f;
    const float SLOW_DOWN = 1000f;
    static readonly float PAY_LINE = SlotData.ITEM_POS[2];

    /// <summary>
    /// The reel's items, one per SlotData.ITEM_POS place, showing the award of the same index.
    /// </summary>
    QZItem[] items;
    float speed;
    float spinLeft;
    int award = -1;
    bool childWin;

    void Awake()
    {
        m_pIns = this;
        items = GetComponentsInChildren<QZItem>(true);
    }

    public void StartScroll(bool _childWin)
    {
        childWin = _childWin;
        award = Random.Range(0, items.Length);
        for (int i = 0; i < items.Length; i++)
        {
            items[i].InitItemDec(QinZiConfig.SlotAwards[i].Desc);
            items[i].transform.localPosition = new Vector3(0, SlotData.ITEM_POS[i], 0);
        }
        speed = SlotData.MAX_SPEED;
        spinLeft = SPIN_TIME;
    }

    void Update()
    {
        if (award < 0) return;

        spinLeft -= Time.deltaTime;
        if (spinLeft < 0)
            speed = Mathf.Min(speed + SLOW_DOWN * Time.deltaTime, -SlotData.MIN_SPEED);

        // Once slow, the reel stops as the drawn award comes down onto the pay line.
        float step = speed * Time.deltaTime;
        float awardY = items[award].transform.localPosition.y;
        bool stop = speed >= -SlotData.MIN_SPEED && awardY > PAY_LINE && awardY + step <= PAY_LINE;
        if (stop) step = PAY_LINE - awardY;

        for (int i = 0; i < items.Length; i++)
        {
            Vector3 pos = items[i].transform.localPosition;
            pos.y += step;
            if (pos.y < SlotData.MIN_HEIGHT - SlotData.TURN_HEIGHT) pos.y += SlotData.HEIGHT_COLUME;
            items[i].transform.localPosition = pos;
        }

        if (stop) pay();
    }

    void pay()
    {
        QinZiConfig.SlotAward tAward = QinZiConfig.SlotAwards[award];
        award = -1;
        GameRunningData.m_pIns.UpdateGold(tAward.Gold);
        GameRunningData.m_pIns.UpdateGem(tAward.Gem);
        QinZiPanelLogic.m_pIns.ShowLottoryResult(QinZiConfig.WinnerNameMap[childWin] + "抽中了" + tAward.Desc);
    }
}
