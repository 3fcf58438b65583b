using System.Collections.Generic;
using System.Xml;
using UnityEngine;
using GameLogicNew.RoleLogicNew;

/// <summary>
/// The PK mode: the rooms' rounds (Resources/XML/PK), the round in progress, the player's history
/// in it, the rivals and the awards. A room is won in three rounds, TurnID counting 3, 2, 1.
/// </summary>
public class PKLogic : MonoBehaviour
{
    public static PKLogic m_pIns;

    public const int FirstTurn = 3;

    public class ThemeInfo
    {
        public string Name;
        public string Desc;
    }

    /// <summary>
    /// One round of a room: the rival's level, HP and start speed, the road, the replay fee, the awards ("ChipType:count"
    /// slots split by ';') and the rival's gains per 100 m.
    /// </summary>
    public class TurnConfig
    {
        public int NPCLevel;
        public int NPCHP;
        public float NPCSpeed;
        public float Distance;
        public CurrencyTypeValuePair ReplayFee;
        public string LoseAward;
        public string WinAward;
        public float GoldRate, FruitRate, NumberRate, KillRate;
        /// <summary>"ItemName:metres:seconds;...": the items the rival uses on its way.</summary>
        public string NPCItems;
    }

    public class RoomConfig
    {
        public CurrencyTypeValuePair[] Fee;
        public bool DeathIsDefeat;
        public IDictionary<int, TurnConfig> TurnMap = new Dictionary<int, TurnConfig>();
    }

    /// <summary>
    /// The room in progress (0: none) and its round, saved.
    /// </summary>
    public class ProgressInfo
    {
        public int CurModelID { get; private set; }
        private int turnID;

        public ProgressInfo()
        {
            CurModelID = LocalInfoLogic.m_pIns.GetInt("PKModel", 0);
            turnID = LocalInfoLogic.m_pIns.GetInt("PKTurn", FirstTurn);
        }

        public int TurnID
        {
            get { return turnID; }
            set
            {
                turnID = value;
                LocalInfoLogic.m_pIns.SetInt("PKTurn", value);
            }
        }

        public void Start(int _modelID)
        {
            CurModelID = _modelID;
            LocalInfoLogic.m_pIns.SetInt("PKModel", _modelID);
            TurnID = FirstTurn;
        }

        public void SetFinish()
        {
            Start(0);
        }
    }

    public class HistoryRecord
    {
        public PKNPCType NPCType;
        public int ThemeID;
        /// <summary>The hero the player ran the round with.</summary>
        public int RoleType;
        public bool Win;
    }

    /// <summary>
    /// The rounds of the room in progress, by TurnID, saved as "turn,npc,theme,role,win;...".
    /// </summary>
    public class HistoryInfo
    {
        public IDictionary<int, HistoryRecord> HistoryMap = new Dictionary<int, HistoryRecord>();

        public HistoryInfo()
        {
            foreach (string rec in LocalInfoLogic.m_pIns.GetString("PKHistory", string.Empty).Split(new[] { ';' }, System.StringSplitOptions.RemoveEmptyEntries))
            {
                string[] f = rec.Split(',');
                HistoryMap[int.Parse(f[0])] = new HistoryRecord { NPCType = (PKNPCType)int.Parse(f[1]), ThemeID = int.Parse(f[2]), RoleType = int.Parse(f[3]), Win = f[4] == "1" };
            }
        }

        public void AddRecord(int _turnID, PKNPCType _npcType, int _themeID)
        {
            HistoryMap[_turnID] = new HistoryRecord { NPCType = _npcType, ThemeID = _themeID };
            save();
        }

        /// <summary>The round starts with the player's hero.</summary>
        public void StartPK(int _roleType)
        {
            HistoryMap[PKRunningLogic.m_pIns.TurnID].RoleType = _roleType;
            save();
        }

        public void FinishPK(bool _win)
        {
            HistoryMap[PKRunningLogic.m_pIns.TurnID].Win = _win;
            save();
        }

        public void ClearHistoryRecord()
        {
            HistoryMap.Clear();
            save();
        }

        private void save()
        {
            var text = new System.Text.StringBuilder();
            foreach (var pair in HistoryMap)
            {
                HistoryRecord r = pair.Value;
                text.Append(pair.Key).Append(',').Append((int)r.NPCType).Append(',').Append(r.ThemeID).Append(',')
                    .Append(r.RoleType).Append(',').Append(r.Win ? 1 : 0).Append(';');
            }
            LocalInfoLogic.m_pIns.SetString("PKHistory", text.ToString());
        }
    }

    private IDictionary<int, ThemeInfo> themeMap;
    private IDictionary<int, RoomConfig> roomMap;

    public IDictionary<PKNPCType, PKCurNPC> CurNPCMap { get; private set; }
    public ProgressInfo PKProgressInfoObj { get; private set; }
    public HistoryInfo PKHistoryInfo { get; private set; }

    void Awake()
    {
        m_pIns = this;
    }

    public void Init()
    {
        themeMap = new Dictionary<int, ThemeInfo>();
        roomMap = new Dictionary<int, RoomConfig>();
        var xml = new XmlDocument();
        xml.LoadXml(((TextAsset)Resources.Load("XML/PK")).text);
        foreach (XmlElement e in xml.SelectNodes("PK/Theme"))
        {
            themeMap[int.Parse(e.GetAttribute("ID"))] = new ThemeInfo { Name = e.GetAttribute("Name"), Desc = e.GetAttribute("Desc") };
        }
        foreach (XmlElement e in xml.SelectNodes("PK/Room"))
        {
            var room = new RoomConfig { Fee = e.GetAttribute("Fee").Conver2CurrencyTypeValuePairArr(), DeathIsDefeat = e.GetAttribute("DD") == "1" };
            foreach (XmlElement t in e.SelectNodes("Turn"))
            {
                room.TurnMap[int.Parse(t.GetAttribute("ID"))] = new TurnConfig
                {
                    NPCLevel = int.Parse(t.GetAttribute("Level")),
                    NPCHP = int.Parse(t.GetAttribute("HP")),
                    NPCSpeed = parse(t, "Speed"),
                    Distance = parse(t, "Distance"),
                    ReplayFee = t.GetAttribute("Replay").Conver2CurrencyTypeValuePairArr()[0],
                    LoseAward = t.GetAttribute("Lose"),
                    WinAward = t.GetAttribute("Win"),
                    GoldRate = parse(t, "Gold"),
                    FruitRate = parse(t, "Fruit"),
                    NumberRate = parse(t, "Number"),
                    KillRate = parse(t, "Kill"),
                    NPCItems = t.GetAttributeValue("Item", string.Empty),
                };
            }
            roomMap[int.Parse(e.GetAttribute("ID"))] = room;
        }
        CurNPCMap = new Dictionary<PKNPCType, PKCurNPC>();
        foreach (int hero in HeroType.All)
        {
            CurNPCMap[(PKNPCType)hero] = new PKCurNPC();
        }
        PKProgressInfoObj = new ProgressInfo();
        PKHistoryInfo = new HistoryInfo();
        // The comparison shows only at a round's end (MainPanelLogic.ShowPKGameOver).
        PKContrastPanelLogic.m_pIns.gameObject.SetActive(false);
    }

    private static float parse(XmlElement _e, string _name)
    {
        return float.Parse(_e.GetAttributeValue(_name, "0"), System.Globalization.CultureInfo.InvariantCulture);
    }

    public RoomConfig GetRoomConfig(int _modelID)
    {
        return roomMap[_modelID];
    }

    public TurnConfig CurTurnConfig
    {
        get { return roomMap[PKRunningLogic.m_pIns.CurModelID].TurnMap[PKRunningLogic.m_pIns.TurnID]; }
    }

    /// <summary>The current round's record: its rival and theme.</summary>
    public HistoryRecord CurRecord
    {
        get { return PKHistoryInfo.HistoryMap[PKRunningLogic.m_pIns.TurnID]; }
    }

    public PKNPCType NPCType
    {
        get { return CurRecord.NPCType; }
    }

    /// <summary>
    /// In this room, dying loses the round whatever the scores.
    /// </summary>
    public bool DeathIsDefeat
    {
        get { return roomMap[PKRunningLogic.m_pIns.CurModelID].DeathIsDefeat; }
    }

    public ThemeInfo GetThemeInfo(int _themeID)
    {
        return themeMap[_themeID];
    }

    /// <summary>
    /// Opens a room at its first round.
    /// </summary>
    public void StartModel(int _modelID)
    {
        PKHistoryInfo.ClearHistoryRecord();
        PKProgressInfoObj.Start(_modelID);
    }

    /// <summary>
    /// Draws the current round's rival and theme once; a replay keeps them.
    /// </summary>
    public void PrepareTurn()
    {
        int turn = PKRunningLogic.m_pIns.TurnID;
        if (!PKHistoryInfo.HistoryMap.ContainsKey(turn))
        {
            PKHistoryInfo.AddRecord(turn, (PKNPCType)HeroType.All[Random.Range(0, HeroType.All.Length)], Random.Range(1, themeMap.Count + 1));
        }
        CurNPCMap[NPCType].NPCLevel = CurTurnConfig.NPCLevel;
    }

    public CurrencyTypeValuePair GetReplayCostFee(int _modelID, int _turnID)
    {
        return roomMap[_modelID].TurnMap[_turnID].ReplayFee;
    }

    /// <summary>
    /// The award slots for leaving a room at that round (_win false) or for winning it; the
    /// champion's are those for winning round 1.
    /// </summary>
    public string[] GetAward(int _modelID, int _turnID, bool _win)
    {
        TurnConfig turn = roomMap[_modelID].TurnMap[_turnID];
        return (_win ? turn.WinAward : turn.LoseAward).Split(';');
    }

    public void AcceptAwards(string[] _awards)
    {
        foreach (string award in CorrectAward(_awards))
        {
            if (award != string.Empty)
            {
                string[] pair = award.Split(':');
                GameRunningData.m_pIns.AcceptReward(pair[0].Convert2EnumType<ChipType>(), int.Parse(pair[1]));
            }
        }
    }

    /// <summary>
    /// XiaoMing's second suit, in use, adds its value to each lottery chip (copper, silver, gold).
    /// </summary>
    private int lotteryBonus(ChipType _type)
    {
        if ((_type == ChipType.Cu || _type == ChipType.Ag || _type == ChipType.Au) && GameRunningData.m_pIns.UseSuitSpecialEff(HeroType.XiaoMing, 2))
        {
            return Singleton<ChangeSuitManager>.Instance.ConfigInfo.SuitConfigInfoMap[HeroType.XiaoMing + "_" + 2].ConfigValue;
        }
        return 0;
    }

    public IDictionary<ChipType, int> CorrectAward(IDictionary<ChipType, int> _awards)
    {
        var map = new Dictionary<ChipType, int>();
        foreach (var pair in _awards)
        {
            map[pair.Key] = pair.Value + lotteryBonus(pair.Key);
        }
        return map;
    }

    /// <summary>
    /// The same for "type:count" texts; other texts are kept as they are.
    /// </summary>
    public string[] CorrectAward(string[] _awards)
    {
        var arr = new string[_awards.Length];
        for (int i = 0; i < _awards.Length; i++)
        {
            string[] pair = _awards[i].Split(':');
            arr[i] = pair.Length == 2
                ? pair[0] + ":" + (int.Parse(pair[1]) + lotteryBonus(pair[0].Convert2EnumType<ChipType>()))
                : _awards[i];
        }
        return arr;
    }

    /// <summary>
    /// The round is over: the rival stops and is cleared for the next round, the comparison closes.
    /// </summary>
    public void NPCReset(bool _hide)
    {
        PKRunningLogic.m_pIns.IsRunning = false;
        PKControl.m_pIns.ResetNPC(_hide);
        PKContrastPanelLogic.m_pIns.gameObject.SetActive(false);
    }
}
