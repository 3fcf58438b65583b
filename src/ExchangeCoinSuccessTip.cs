/*
 * Shows the result of a coin exchange: one icon chosen by index and the coin amount.
 * MainPanelLogic's lock button is then refreshed, and closing the popup tells PowerupsPanelLogic.
 */
using UnityEngine;

public class ExchangeCoinSuccessTip : MonoBehaviour
{
    [SerializeField]
    private UISprite[] coinIconArr;
    [SerializeField]
    private UILabel coinNumTxt;
    public void ExchangeSuccess(int _index, int _value)
    {
        this.gameObject.SetActive(true);

        // Hiding every icon first means exactly one stays visible, even when the popup is reused
        // with a different index.
        for (int i = 0; i < coinIconArr.Length; i++)
        {
            coinIconArr[i].gameObject.SetActive(false);
        }

        // _index must be a valid index into coinIconArr. For example, index 2 with value 500 shows
        // the third icon and "金币X500".
        coinIconArr[_index].gameObject.SetActive(true);

        coinNumTxt.SetText("金币X" + _value);

        MainPanelLogic.m_pIns.RefreshLockBtn();
    }

    public void Invoke_CloseExchangeSuccessPanel()
    {
        this.gameObject.SetActive(false);
        PowerupsPanelLogic.m_pIns.Invoke_CloseExchangeSuccessPanel();
    }
}
