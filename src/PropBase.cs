/*
 * Tracks the count of one prop type, kept in encoded form through IntEncry/IntDecry. Each change
 * is saved through LocalInfoLogic under the prop type's name and reported to OnPropNumChange
 * listeners. Subclasses only fix the prop type.
 */
using System;
using UnityEngine;

public class PropBase
{
    private int _PropNum;

    public int m_PropNum
    {
        // The raw field holds the encoded value, so reads and writes go through this property.
        get { return _PropNum.IntDecry(); }
        private set { _PropNum = value.IntEncry(); }
    }

    public PROP_TYPE PropType
    {
        get;
        private set;
    }

    public PropBase(PROP_TYPE _propType, int _propNum = 0)
    {
        PropType = _propType;
        m_PropNum = _propNum;
    }

    /// <summary>
    /// Starts as a no-op so it can be invoked without a null check; listeners receive the new
    /// count.
    /// </summary>
    public Action<int> OnPropNumChange = (int a) => { };

    public virtual bool UseProp()
    {
        if (m_PropNum > 0)
        {
            --m_PropNum;
            LocalInfoLogic.m_pIns.SetInt(PropType.ToString(), m_PropNum);
            OnPropNumChange(m_PropNum);
            return true;
        }
        // At zero nothing is saved or notified, and false is returned.
        Debug.LogError("Prop Num None!!");
        return false;
    }

    public virtual bool GetProp(int _delta = 1)
    {
        int tmpNum = m_PropNum + _delta;
        if (tmpNum <= Int32.MaxValue)
        {
            m_PropNum = tmpNum;
            LocalInfoLogic.m_pIns.SetInt(PropType.ToString(), m_PropNum);
            OnPropNumChange(m_PropNum);
            return true;
        }
        Debug.LogError("Prop Num Max!!");
        return false;     
    }
}

public class PropDoubleCoin : PropBase
{
    public PropDoubleCoin() : base(PROP_TYPE.DOUBLE_COIN) { }
}

public class PropDoubleSoul : PropBase
{
    public PropDoubleSoul() : base(PROP_TYPE.DOUBLE_SOUL) { }
}

public class PropBoostAhead : PropBase
{
    public PropBoostAhead() : base(PROP_TYPE.BOOST_AHEAD) { }
}
