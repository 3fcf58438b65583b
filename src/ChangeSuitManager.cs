/*
 * Tracks which outfits each hero has unlocked and is wearing, using suit data read from an XML
 * resource. Unlock flags and the current and preview suit indices are stored as ints in
 * LocalInfoLogic under keys built from the role and suit number. SuitConfig is built on first use
 * of ConfigInfo and then reused, keyed "role_suit". Cloth chip types map to heroes through a
 * static table, with two variant chip types folded onto their base cloth. Unlocking a suit saves
 * the flag, makes it the current and preview suit, shows a popup and reports an event.
 */
using System.Collections.Generic;

using GameLogicNew.RoleLogicNew;

public class ChangeSuitManager
{
    //存储配置信息的实例
    private SuitConfig configInfo;



    /// <summary>
    /// Maps each hero type to its base cloth chip type; the eight entries are added with
    /// Dictionary.Add, so two equal HeroType constants would make the static constructor throw.
    /// </summary>
    private static IDictionary<int, ChipType> RoleSuitMap;
    static ChangeSuitManager()
    {
        var tem = new Dictionary<int, ChipType>();
        tem.Add(HeroType.BHSon, ChipType.SonCloth);
        tem.Add(HeroType.BHMother, ChipType.MotherCloth);
        tem.Add(HeroType.BHFather, ChipType.BHFatherCloth);
        tem.Add(HeroType.Sugar, ChipType.SuagrCloth);
        tem.Add(HeroType.XiaoMing, ChipType.XiaoMingCloth);
        tem.Add(HeroType.MeiXian, ChipType.MeiXianCloth);
        tem.Add(HeroType.IronFaceMan, ChipType.IronFaceManCloth);
        tem.Add(HeroType.Panada, ChipType.PandaCloth);
        RoleSuitMap = tem;
    }

    public ChangeSuitManager()
    {
    }

    /// <summary>
    /// Builds the SuitConfig on first read, which parses the XML then, and returns the same
    /// instance afterwards.
    /// </summary>
    public SuitConfig ConfigInfo
    {
        get
        {
            if (this.configInfo == null)
            {
                this.configInfo = new SuitConfig();
            }
            return this.configInfo;
        }
        protected set
        {
        }
    }


    /// <summary>
    /// Suit 1 counts as unlocked for every role. Any other suit is unlocked only when its stored
    /// flag is exactly 1, and a missing key reads as 0. For example, role 3 and suit 2 read the key
    /// "Role3Suit2Unlock".
    /// </summary>
    public bool RoleThisSuitIsUnlock(int _role, int _index)
    {
        if (_index == 1)
        {
            return true;
        }
        return LocalInfoLogic.m_pIns.GetInt("Role" + _role + "Suit" + _index + "Unlock", 0) == 1 ? true : false;
    }


    private ExchangeClothSuccessTip _exchangeClothSuccessTipObj;

    /// <summary>
    /// The popup is registered with PopPackageLogic on first use and cached for later unlocks.
    /// </summary>
    private ExchangeClothSuccessTip exchangeClothSuccessTipObj
    {
        get
        {
            if (null == _exchangeClothSuccessTipObj)
            {
                _exchangeClothSuccessTipObj = PopPackageLogic.m_pIns.RegistTip<ExchangeClothSuccessTip>("GetClothesSuccessPopTip");
            }
            return _exchangeClothSuccessTipObj;
        }
    }



    /// <summary>
    /// The unlock flag is written first, then the new suit becomes both the worn suit and the
    /// previewed suit.
    /// </summary>
    public void UnlockRoleOneSuit(int _role, int _index)
    {
        LocalInfoLogic.m_pIns.SetInt("Role" + _role + "Suit" + _index + "Unlock", 1);
        this.SetRoleNowSuitIndex(_role, _index);
        this.SetRolePreviewSuitIndex(_role, _index);

        exchangeClothSuccessTipObj.InitAndShow(_role, _index);

        // The description joins the role's display name and the suit name. The config lookup uses
        // the key "role_index", so a suit missing from the XML throws here after the flag is
        // already saved.
        string des = SuitCharacterPanel.m_pInstance.RoleNameMap[_role] + "的" + ConfigInfo.SuitConfigInfoMap[_role + "_" + _index].Name;
        CollectInfoManager.instance.BuyNewClotheEvent("UnlockCloth", des);

    }

    /// <summary>
    /// Stores the index under "ThisRoleClickSuitPreview" plus the role, a key apart from the one
    /// ThisRolePreviewSuitIndex reads.
    /// </summary>
    public void DressRoleOneSuit(int _role, int _index)
    {
        LocalInfoLogic.m_pIns.SetInt("ThisRoleClickSuitPreview" + _role, _index);
    }


    /// <summary>
    /// Defaults to suit 1 when nothing has been saved for the role.
    /// </summary>
    public int ThisRolePreviewSuitIndex(int _role)
    {
        return LocalInfoLogic.m_pIns.GetInt("Role" + _role + "NowPreviewSuitIndex", 1);
    }
    public void SetRolePreviewSuitIndex(int _role, int _index)
    {
        LocalInfoLogic.m_pIns.SetInt("Role" + _role + "NowPreviewSuitIndex", _index);
    }
    /// <summary>
    /// Defaults to suit 1, the suit that is always unlocked.
    /// </summary>
    public int ThisRoleNowSuitIndex(int _role)
    {
        return LocalInfoLogic.m_pIns.GetInt("Role" + _role + "NowSuitIndex", 1);
    }
    public void SetRoleNowSuitIndex(int _role, int _index)
    {
        LocalInfoLogic.m_pIns.SetInt("Role" + _role + "NowSuitIndex", _index);
    }


    /// <summary>
    /// Suit 1 is counted without a config check. Counting then goes up from suit 2 and stops at the
    /// first gap. For role 5 with keys "5_2" and "5_3" but no "5_4", the result is 3.
    /// </summary>
    public int GetRoleSuitNumber(int _role)
    {
        int result = 1;
        int indTem = 2;
        while (true)
        {
            if (this.ConfigInfo.SuitConfigInfoMap.ContainsKey(_role + "_" + indTem))
            {
                result++;
            }
            else
            {
                break;
            }
            indTem++;
        }
        return result;
    }

    /// <summary>
    /// The SonCloth_JG and MeiXianCloth_Alice variants stand for suit 3 of their hero. Every other
    /// cloth type checks suit 2.
    /// </summary>
    public bool IsSuitUnlock(ChipType _clothType)
    {
        if (_clothType == ChipType.SonCloth_JG || _clothType == ChipType.MeiXianCloth_Alice)
        {
            return RoleThisSuitIsUnlock(GetRoleTypeBySuitType(_clothType), 3);
        }
        return RoleThisSuitIsUnlock(GetRoleTypeBySuitType(_clothType), 2);
    }

    public bool IsSuitUnlock(ChipType _clothType, int _index)
    {

        return RoleThisSuitIsUnlock(GetRoleTypeBySuitType(_clothType), _index);
    }

    /// <summary>
    /// The two variant chip types are swapped for their base cloth before the reverse lookup, since
    /// only base cloths are values in RoleSuitMap.
    /// </summary>
    public int GetRoleTypeBySuitType(ChipType _clothType)
    {
        if (_clothType == ChipType.SonCloth_JG)
        {
            return RoleSuitMap.GetKeyByValue(ChipType.SonCloth);
        }
        else if (_clothType == ChipType.MeiXianCloth_Alice)
        {
            return RoleSuitMap.GetKeyByValue(ChipType.MeiXianCloth);
        }
        return RoleSuitMap.GetKeyByValue(_clothType);
    }


    public ChipType GetSuitTypeByRoleType(int _heroType)
    {
        return RoleSuitMap[_heroType];
    }

    public ChipType GetSuitTypeByRoleType(int _heroType, int _suitIndex)
    {
        return RoleSuitMap[_heroType];
    }

    /// <summary>
    /// Variants unlock suit 3, and BHFatherCloth and IronFaceManCloth unlock suit 2. Any other
    /// cloth type only resolves the role and changes nothing.
    /// </summary>
    public void UnlockRoleOneSuit(ChipType _clothType)
    {
        int roleType = this.GetRoleTypeBySuitType(_clothType);
        if (_clothType == ChipType.MeiXianCloth_Alice || _clothType == ChipType.SonCloth_JG)
        {
            this.UnlockRoleOneSuit(roleType, 3);
        }
        else if (_clothType == ChipType.BHFatherCloth)
        {
            this.UnlockRoleOneSuit(roleType, 2);
        }

        else if (_clothType == ChipType.IronFaceManCloth)
        {
            this.UnlockRoleOneSuit(roleType, 2);
        }


    }
}



/// <summary>
/// Holds every suit from the XML, keyed by role type and suit number joined with an underscore.
/// </summary>
public class SuitConfig
{
    public IDictionary<string, SuitInfo> SuitConfigInfoMap;

    public SuitConfig()
    {
        loadXmlInfo();
    }

    private void loadXmlInfo()
    {
        // The asset is loaded from the Resources path "XML/Suit". If it is missing, reading its
        // text throws a NullReferenceException.
        var textAss = (UnityEngine.TextAsset)UnityEngine.Resources.Load("XML/Suit");
        System.Xml.XmlDocument xml = new System.Xml.XmlDocument();
        xml.LoadXml(textAss.text);
        this.SuitConfigInfoMap = new Dictionary<string, SuitInfo>();
        var nodeList = xml.SelectNodes("Suits/Suit");
        System.Xml.XmlElement element = null;
        for (int ii = 0; ii < nodeList.Count; ii++)
        {
            element = (System.Xml.XmlElement)nodeList[ii];
            // A missing attribute becomes an empty string, so a Suit element without SN, LN, MN or
            // CV makes int.Parse throw a FormatException.
            var suitInfo = new SuitInfo(element.GetAttributeValue("RT", string.Empty), element.GetAttributeValue("NA", string.Empty),
                                        element.GetAttributeValue("SN", string.Empty), element.GetAttributeValue("GC", string.Empty),
                                        element.GetAttributeValue("LN", string.Empty), element.GetAttributeValue("CN", string.Empty),
                                        element.GetAttributeValue("SPS", string.Empty), element.GetAttributeValue("MN", string.Empty),
                                        element.GetAttributeValue("CV", string.Empty));
            // The key matches the lookups in ChangeSuitManager; for example, a role that resolves
            // to 3 with SN "2" is stored as "3_2". Dictionary.Add throws on a repeated role and
            // suit pair.
            SuitConfigInfoMap.Add(suitInfo.RoleType + "_" + suitInfo.SuitNumber, suitInfo);
        }
        // The text has already been copied into the XmlDocument, so the asset can be released.
        UnityEngine.Resources.UnloadAsset(textAss);
    }


}

/// <summary>
/// Read-only data for one suit. IconName is always derived from the "role_suit" key, whichever
/// constructor is used.
/// </summary>
public class SuitInfo
{
    public SuitInfo(int _roleType, string _name, int _suitNumber, string _getCond, int _lanternNeed,
                    CurrencyTypeValuePair[] _candyNeed, string _specialEff, int _model, int _conValue)
    {
        this.RoleType = _roleType;
        this.Name = _name;
        this.SuitNumber = _suitNumber;
        this.GetCondition = _getCond;
        this.LanternNeed = _lanternNeed;
        this.CurrencyNeed = _candyNeed;
        this.SpecialEffStr = _specialEff;
        this.ModelNum = _model;
        this.ConfigValue = _conValue;
        this.IconName = IconTool.GetSuitIconName(_roleType + "_" + _suitNumber);

    }
    /// <summary>
    /// Parses the raw XML attribute strings: the role name is resolved through HeroType, the
    /// numeric fields go through int.Parse, and the currency text becomes an array of currency
    /// pairs.
    /// </summary>
    public SuitInfo(string _roleType, string _name, string _suitNumber, string _getCond, string _lanternNeed,
                    string _candyNeed, string _specialEff, string _model, string _conValue)
    {
        this.RoleType = HeroType.GetTypeByName(_roleType);
        this.Name = _name;
        this.SuitNumber = int.Parse(_suitNumber);
        this.GetCondition = _getCond;
        this.LanternNeed = int.Parse(_lanternNeed);
        this.CurrencyNeed = _candyNeed.Conver2CurrencyTypeValuePairArr();
        this.SpecialEffStr = _specialEff;
        this.ModelNum = int.Parse(_model);
        this.ConfigValue = int.Parse(_conValue);
        this.IconName = IconTool.GetSuitIconName(this.RoleType + "_" + this.SuitNumber);
    }

    public int RoleType
    {
        get;
        protected set;
    }
    public string Name
    {
        get;
        protected set;
    }
    public int SuitNumber
    {
        get;
        protected set;
    }
    public string GetCondition
    {
        get;
        protected set;
    }
    public int LanternNeed
    {
        get;
        protected set;
    }
    public CurrencyTypeValuePair[] CurrencyNeed
    {
        get;
        protected set;
    }
    public string SpecialEffStr
    {
        get;
        private set;
    }
    public int ModelNum
    {
        get;
        private set;
    }
    public int ConfigValue
    {
        get;
        private set;
    }
    public string IconName
    {
        get;
        private set;
    }

    /// <summary>
    /// Every capital X in the effect text becomes ConfigValue; for example, "Speed +X%" with
    /// ConfigValue 10 gives "Speed +10%".
    /// </summary>
    public string GetEffectInfo()
    {
        return this.SpecialEffStr.Replace("X", this.ConfigValue.ToString());
    }

}
