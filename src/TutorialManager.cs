/*
 * Drives the tutorial sequence. It activates one lesson from m_Tutorials at a time, passes it
 * per-frame logic and game messages while enabled and unpaused, and moves on when the lesson
 * reports its end through TutorialEndCallback. Road generation asks GetNextRoadID for the next
 * tutorial road, and that call also ends the current lesson once the road tied to it has been
 * passed. When the dialog manager reports its key node finished, the boss lesson takes over, and
 * its end closes the whole tutorial and disables the manager.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
    private int m_TutorialIndex = 0;
    public TutorialBase[] m_Tutorials;
    public TutorialBase BossTutorial;
    public GameObject m_TutorialMask;
    public TutorialBase m_CurrentTutorial;

    public bool m_Enable = false;
    public static TutorialManager m_pIns = null;

    private bool m_EnableDeathAppear = false;

    /// <summary>
    /// Built once and, being static, shared across instances. It maps each lesson's road ID to the
    /// lesson's class name.
    /// </summary>
    static IDictionary<RoadID, string> map;
        
    /// <summary>
    /// Entry 0 is the start and fallback road, and entry i + 1 belongs to m_Tutorials[i]. The list
    /// therefore needs one more entry than there are lessons.
    /// </summary>
    private RoadID[] m_TutorialRoadIDList = new RoadID[] {
        RoadID.RoadID_Tutorial_01,

        RoadID.RoadID_Tutorial_10,
        RoadID.RoadID_Tutorial_07,
        RoadID.RoadID_Tutorial_16,
        RoadID.RoadID_Tutorial_13,
        RoadID.RoadID_Tutorial_22,
        RoadID.RoadID_Tutorial_19,
		RoadID.RoadID_Tutorial_04,
		RoadID.RoadID_Tutorial_25
    };

    public bool ShowFreePackageState = true;
    void Awake()
    {
        m_pIns = this;
    }

    public void SetEnableDeathAppear(bool enable)
    {
        m_EnableDeathAppear = enable;
    }

    public bool GetEnableDeathAppear()
    {
        return m_EnableDeathAppear;
    }

    private void CheckFinishTutorial(RoadID thisRoadID)
    {
        if (map == null)
        {
            map = new Dictionary<RoadID, string>();
            for (int i = 0; i < m_Tutorials.Length; i++)
            {
                TutorialBase tutorialBase = m_Tutorials[i].GetComponent<TutorialBase>();
                var type = tutorialBase.GetType();
                // The index is offset by one because entry 0 has no lesson. Add throws if two
                // lessons get the same road ID.
                map.Add(m_TutorialRoadIDList[i + 1], type.Name);

            }

        }

        // Lessons are matched by class name, so two lessons of the same class could not be told
        // apart.
        if (m_CurrentTutorial.GetType().Name.Equals(map.GetValueByKey(thisRoadID, string.Empty)))
        {

            m_CurrentTutorial.EndTutorial();
        }
    }

    public RoadID GetRoadIDByIndex(int index)
    {
        if (index < 0 || index >= m_TutorialRoadIDList.Length)
        {
            return this.m_TutorialRoadIDList[0];

        }
        return this.m_TutorialRoadIDList[index];
    }

    public void ResetAllTutorial()
    {
        for (int i = 0; i < this.m_Tutorials.Length; i++)
        {
            this.m_Tutorials[i].ResetTutorial();
            this.m_Tutorials[i].gameObject.SetActive(false);
        }
        this.m_TutorialIndex = 0;
        // The first lesson is activated only when the manager is enabled and the game data does
        // not disable tutorials.
        if (m_Enable && !GameRunningData.m_pIns.DisableTutorial)
        {
            this.m_CurrentTutorial = this.m_Tutorials[0];
            this.m_CurrentTutorial.gameObject.SetActive(true);
        }
        BossTutorial.ResetTutorial();
        BossTutorial.gameObject.SetActive(false);
        m_EnableDeathAppear = false;
    }

    void Start()
    {
        this.ResetAllTutorial();
        
    }

    void Update()
    {
        if (!m_Enable) { return; }
        if (GameUIController.m_pIns.m_PauseGame) { return; }

        if (m_CurrentTutorial != null)
        {
            m_CurrentTutorial.ProcessLogic();
        }
        
    }

    public void StartTutorial()
    {
        if (!m_Enable)
        {
            this.ResetAllTutorial();
            return;
        }

        if (TutorialDialogManager.m_pIns.FinishKeyNode())
        {
            m_CurrentTutorial = BossTutorial;
            m_CurrentTutorial.gameObject.SetActive(true);

        }

        if (m_CurrentTutorial != null)
        {
            m_CurrentTutorial.StartTutorial();
        }
    }

    public void TutorialEndCallback(TutorialBase tutorial)
    {
        if (!m_Enable) { return; }


        if (this.BossTutorial == this.m_CurrentTutorial)
        {
            m_CurrentTutorial = null;
            AllTutorialEnd();
        }
        else
        {
            // End reports from a lesson that is not the current one are ignored. Example: with 8
            // lessons, the last one ends at index 7, the index becomes 8, no lesson stays current,
            // and CanGeneralCommonRoad becomes true.
            if (this.m_CurrentTutorial == tutorial)
            {
                tutorial.gameObject.SetActive(false);
                this.m_TutorialIndex += 1;
                if (this.m_TutorialIndex >= this.m_Tutorials.Length)
                {
                    m_CurrentTutorial = null;
                }
                else
                {
                    this.m_CurrentTutorial = this.m_Tutorials[this.m_TutorialIndex];
                    this.m_CurrentTutorial.gameObject.SetActive(true);
                    this.m_CurrentTutorial.StartTutorial();
                }
            }
        }
    }

    public bool CanGeneralCommonRoad()
    {
        return this.m_TutorialIndex >= this.m_Tutorials.Length;
    }

    public void AllTutorialEnd()
    {
        this.m_TutorialIndex = 0;
        GameUIController.m_pIns.PauseGame(true);
        MainPanelLogic.m_pIns.Invoke_ResurrectNoReturn();
        // With m_Enable false, Update, ProcessMessage and TutorialEndCallback do nothing from here
        // on.
        this.m_Enable = false;
        GameRunningData.m_pIns.GameConfigInfo.SetTutorialState(false);
        m_CurrentTutorial = null;

        TutorialDialogManager.m_pIns.TutorialDialogLogicNew(21);
        SoundPlayerController.m_pIns.PlaySoundByName("MeiXian_", "Competition Essentials");
        ShowFreePackageState = false;
        CollectInfoManager.EffectiveUser();
    }

    public bool IsBossTutorial()
    {
        return this.BossTutorial.Equals(this.m_CurrentTutorial);
    }


    public void ProcessMessage(TUTORIAL_MESSAGE msg)
    {
        if (!m_Enable) { return; }
        if (this.m_CurrentTutorial != null)
        {
            this.m_CurrentTutorial.ProcessMessage(msg);
        }
    }

    public RoadID GetNextRoadID(RoadID thisRoadID)
    {
        if (this.m_CurrentTutorial.Equals(BossTutorial))
        {
            return this.m_TutorialRoadIDList[0];
        }

        for (int i = 0; i < m_TutorialRoadIDList.Length; i++)
        {
            if (thisRoadID == m_TutorialRoadIDList[i])
            {
                // Example: for RoadID_Tutorial_07 at index 2, the check runs for
                // RoadID_Tutorial_10, the road of m_Tutorials[0], and the result is
                // RoadID_Tutorial_16. The last entry wraps to entry 0, and an unknown ID also gets
                // entry 0.
                if (i > 0)
                {
                    CheckFinishTutorial(m_TutorialRoadIDList[i - 1]);
                }

                return m_TutorialRoadIDList[i + 1 < m_TutorialRoadIDList.Length ? i + 1 : 0];
            }
        }
        return m_TutorialRoadIDList[0];
    }
}
