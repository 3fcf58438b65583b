/*
 * Publishes the most recently awakened rank-rule view manager through a static field.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;


public class RankRuleViewManager : ViewManager<RankItem, RankViewItem>
{
    public static RankRuleViewManager m_pIns = null;

    void Awake()
    {
        m_pIns = this;
    }
}
