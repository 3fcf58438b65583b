// The game scene's tutorial objects: the steps under TutorialManager (each tip a hidden animated
// object), and the dialog managers with one dialog prefab per speaker and side.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
    /// <summary>
    /// Builds the tutorial managers, fixing here both the step order in m_Tutorials and the order
    /// of the dialog list.
    /// </summary>
    static partial void Tutorial()
    {
        Add<TutorialManager>(setup: m =>
        {
            // Index 0 is the switch-road step and index 5 the magnet-road step. The death step is
            // kept apart as BossTutorial.
            m.m_Tutorials = new TutorialBase[]
            {
                Step<TutorialSwitchRoad>(m), Step<TutorialJump>(m), Step<TutorialTurn>(m),
                Step<TutorialTilt>(m), Step<TutorialAttack>(m), Step<TutorialMagnetRoad>(m),
            };
            m.BossTutorial = Step<TutorialDeath>(m);
        });
        // Both dialog managers get this one list object.
        var dialogs = DialogPrefabs();
        Add<TutorialDialogManager>(setup: d =>
        {
            d.DialogPrefabLst = dialogs;
            d.ForceClickObj.AddComponent<Animation>();
            d.ForceClickObj.SetActive(false);
            // Object.Destroy takes effect at the end of the frame, so the field is set to null
            // here at once.
            Object.Destroy(d.DialogObj);
            d.DialogObj = null;
        });
        Add<PKTutorialDialogManager>(setup: d => d.DialogPrefabLst = dialogs);
        Add<TutorialLogic>();
        Add<UIDialogShow>(setup: u => u.ActiveOneByOne = true);
    }

    static T Step<T>(Component manager) where T : TutorialBase
    {
        var go = new GameObject(typeof(T).Name);
        go.transform.SetParent(manager.transform, false);
        var step = go.AddComponent<T>();
        // Every public field holding a GameObject is a tip. It gets an Animation whose clip is the
        // field name minus its first two characters (m_JumpTip gives JumpTip), and it starts
        // hidden. Null fields are skipped.
        foreach (var f in typeof(T).GetFields())
            if (f.GetValue(step) is GameObject tip)
            {
                tip.AddComponent<Animation>().clip = new AnimationClip { name = f.Name.Substring(2) };
                tip.SetActive(false);
            }
        return step;
    }

    /// Dad, Mum, BigHead, MeiXian (RoleType 1..4), each left then right.
    static List<GameObject> DialogPrefabs()
    {
        var list = new List<GameObject>();
        // The index is role times two plus side: Dad left is 0, Dad right 1, Mum left 2 and
        // MeiXian right 7.
        foreach (var role in new[] { "Dad", "Mum", "BigHead", "MeiXian" })
            foreach (var side in new[] { "Left", "Right" })
            {
                var prefab = Resources.Load<GameObject>("Prefabs/Dialog/Dialog");
                prefab.name = "Dialog" + role + side;
                list.Add(prefab);
            }
        return list;
    }
}
