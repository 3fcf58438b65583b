/*
 * Shows and hides a failure popup by toggling its own GameObject.
 */
using UnityEngine;

public class ExchangeAwardFailTip : MonoBehaviour {

    public void ShowExPanel()
    {
        this.gameObject.SetActive(true);
    }
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
    public void Invoke_CloseExPanel()
    {
        Close();
    }
}
