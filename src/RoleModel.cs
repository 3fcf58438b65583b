/*
 * Rotates a hero model around its vertical axis while the player drags, using the mouse on desktop
 * and the first touch on iOS and Android. It also spawns a level-up effect on request. Rotation
 * only runs when ActiveState is true and Reset has supplied the transform to turn.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleModel : MonoBehaviour {
    public static RoleModel m_pIns = null;

    private bool m_bTouch = false;
    public Vector2 m_TouchStartPoint = Vector2.zero;
    public bool ActiveState = false;

    public GameObject LevelUpEffectRoot;
    public GameObject Effect;
    public List<GameObject> HeroModelLst;

    private Transform transCache;
    private Quaternion oriRotation = Quaternion.identity;

    void Awake() {
        m_pIns = this;
        //设置多点触摸
        Input.multiTouchEnabled = false;
    }

    public void ShowSpecialEffect()
    {
        LevelUpEffectRoot.SetActive(true);
        var vfx = EffectFactory.m_pInstance.CreateEffect(EFFECT_TYPE.EFFECT_LEVELUP3);
        vfx.transform.parent = LevelUpEffectRoot.transform;
        vfx.transform.localPosition = new Vector3(-1f, 1f, 1f);
        SoundController.m_pIns.PlaySoundByName("LevelUp", false);
    }

    void Update() {
        // Clearing the touch flag here means a drag cut short by deactivation starts fresh, with a
        // new start point.
        if (!ActiveState) {
            m_bTouch = false;
            return;
        }

        if (!transCache)
            return;

        if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
            ProcessInput4Mobile();
        }
        else {
            ProcessInput4PC();
        }
    }

    private void ProcessInput4Mobile() {
        // 没有触摸点
        if (Input.touches.Length == 0) {
            m_bTouch = false;

            return;
        }

        // 处理按下
        if (!m_bTouch) {
            // 设置为已经触摸
            m_bTouch = true;
            // 保存点击位置
            m_TouchStartPoint = Input.touches[0].position;

            // 保存保存之前的角度
            oriRotation = transCache.localRotation;
        }

        // 计算移动方向
        Vector2 whellDir = Input.touches[0].position - m_TouchStartPoint;
        if (whellDir != Vector2.zero) {
            // The offset is measured from where the press began, not from the last frame, so the
            // model tracks the whole drag.
            rotateLogic(whellDir * -1f);
        }
    }

    private void ProcessInput4PC() {
        if (!Input.GetMouseButton(0)) {
            m_bTouch = false;
            return;
        }

        if (!m_bTouch) {
            m_bTouch = true;
            m_TouchStartPoint = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
            // 保存保存之前的角度
            oriRotation = transCache.localRotation;
        }

        var dirDelta = new Vector2(Input.mousePosition.x - m_TouchStartPoint.x,
            Input.mousePosition.y - m_TouchStartPoint.y);
        if (dirDelta != Vector2.zero) {
            rotateLogic(dirDelta * -1f);
        }
    }

    /// <summary>
    /// Sets yaw to the rotation saved at press time minus half the horizontal drag. Vertical drag
    /// is ignored, and a Lerp factor of 1 gives the target directly. Example: dragging 100 px right
    /// from yaw 0 gives a delta of -100 and a yaw of -50 degrees.
    /// </summary>
    private void rotateLogic(Vector2 deltaVec) {
        transCache.localRotation = Quaternion.Lerp(transCache.localRotation,
            Quaternion.Euler(
                new Vector3(
                    0f, deltaVec.x / 2f + oriRotation.eulerAngles.y, 0f)), 1f);
    }

    /// <summary>
    /// Must be called before dragging can work; it also resets the model to no rotation.
    /// </summary>
    public void Reset(Transform _trans) {
        transCache = _trans;
        transCache.localRotation = Quaternion.identity;
    }
}
