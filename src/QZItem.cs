/*
 * Shows a description string on the assigned label via InitItemDec.
 */
using UnityEngine;

public class QZItem : MonoBehaviour
{
    public UILabel DesLab;

    public void InitItemDec(string info)
    {
        DesLab.SetText(info);
    }
}
