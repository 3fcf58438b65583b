/*
 * Keeps the player's VIP level and the allowances that come with it: free revives and free entries
 * to PK rooms 1 to 4. Each value is saved in LocalInfoLogic under its property name. After
 * construction every setter writes through, and setting CurVipLevel also calls RefreshCurVipInfo
 * to refill all allowances from the new tier and raise the static OnVipEvent. The constructor
 * loads with isInit true, so nothing is written back or refreshed. ServerTimeManager's date-change
 * event refills the allowances.
 */
using System;
using UnityEngine;
using GameLogicNew.ItemLogic;

/// <summary>
/// 与Vip相关的数据
/// </summary>
public class VipRunningData {
    private int curVipLevel;

    public int CurVipLevel {
        get { return curVipLevel; }
        private set {
            curVipLevel = value;
            if (isInit == false) {
                // Saves the level first so the refresh below and any later load agree.
                LocalInfoLogic.m_pIns.SetInt("CurVipLevel", curVipLevel);
                RefreshCurVipInfo();
            }
        }
    }

    public bool IsMaxVipLevel {
        get {
            // Compares against the number of tiers, 3.
            return CurVipLevel == Singleton<VipManager>.Instance.GetMaxVipLevel();
        }
    }
    /// <summary>
    /// 购买之后，要调用一次VIP数据刷新通知
    /// </summary>
    public void UpdateVipLevel() {
        // Caps the level at 3. Going from 2 to 3 saves the level and refills every allowance to
        // tier 3's counts.
        if (CurVipLevel < 3) {
            CurVipLevel++;
        }
    }

    public void RefreshCurVipInfo() {
        Vip vipInfo = GetVipInfo();
        // Each chained setter saves its own room count, so all four rooms get the tier's PK count.
        FreeCountPKRoom4 = FreeCountPKRoom3 = FreeCountPKRoom2 = FreeCountPKRoom1 = vipInfo.PKFreeCount;
        FreeReviveCount = vipInfo.ReviveFreeCount;
        // The event is static, so every subscriber hears each refresh from any instance.
        if (OnVipEvent != null) {
            OnVipEvent(vipInfo);
        }
    }

    private int freeReviveCount;
    public int FreeReviveCount {
        get { return freeReviveCount; }
        private set {
            freeReviveCount = value;
            if (isInit == false) {
                LocalInfoLogic.m_pIns.SetInt("FreeReviveCount", freeReviveCount);
            }
        }
    }


    private int freeCountPKRoom1;

    public int FreeCountPKRoom1 {
        get { return freeCountPKRoom1; }
        private set {
            freeCountPKRoom1 = value;
            if (isInit == false) {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom1", freeCountPKRoom1);
            }
        }
    }
    private int freeCountPKRoom2;

    public int FreeCountPKRoom2 {
        get { return freeCountPKRoom2; }
        private set {
            freeCountPKRoom2 = value;
            if (isInit == false) {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom2", freeCountPKRoom2);
            }
        }
    }
    private int freeCountPKRoom3;

    public int FreeCountPKRoom3 {
        get { return freeCountPKRoom3; }
        private set {
            freeCountPKRoom3 = value;
            if (isInit == false) {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom3", freeCountPKRoom3);
            }
        }
    }
    private int freeCountPKRoom4;

    public int FreeCountPKRoom4 {
        get { return freeCountPKRoom4; }
        private set {
            freeCountPKRoom4 = value;
            if (isInit == false) {
                LocalInfoLogic.m_pIns.SetInt("FreeCountPKRoom4", freeCountPKRoom4);
            }
        }
    }
    /// <summary>
    /// 判断是否有免费复活
    /// </summary>
    /// <returns></returns>
    public bool CanRevive() {
        if (FreeReviveCount > 0) {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 免费复活
    /// </summary>
    public void FreeRevive() {
        // Call CanRevive first; this decrements without a floor and saves the result.
        FreeReviveCount--;
    }


    public int GetcurRoomCount(int _RoomId) {

        // -1 marks an unknown room id after the error log.
        int count = -1;
        switch (_RoomId) {
            case 1:
                count = FreeCountPKRoom1;
                break;
            case 2:
                count = FreeCountPKRoom2;
                break;
            case 3:
                count = FreeCountPKRoom3;
                break;
            case 4:
                count = FreeCountPKRoom4;
                break;
            default:
                Debug.LogError("Pk Room Not Found!!");
                break;
        }
        return count;
    }

    /// <summary>
    /// On success this spends one free entry and saves it, so a true result must lead to entering
    /// the room.
    /// </summary>
    public bool CanEnterPKRoomFree(int _roomIndex) {

        switch (_roomIndex) {
            case 1:
                if (FreeCountPKRoom1 > 0) {
                    FreeCountPKRoom1--;
                    return true;
                }
                break;
            case 2:
                if (FreeCountPKRoom2 > 0) {
                    FreeCountPKRoom2--;
                    return true;
                }
                break;
            case 3:
                if (FreeCountPKRoom3 > 0) {
                    FreeCountPKRoom3--;
                    return true;
                }
                break;
            case 4:
                if (FreeCountPKRoom4 > 0) {
                    FreeCountPKRoom4--;
                    return true;
                }
                break;

        }
        return false;
    }

    public static event Action<Vip> OnVipEvent;

    public VipRunningData() {
        isInit = true;
        // isInit is true here, so this load writes nothing back and skips RefreshCurVipInfo; a
        // missing key reads as level 0.
        CurVipLevel = LocalInfoLogic.m_pIns.GetInt("CurVipLevel", 0);

        for (int i = 0; i < 4; i++) {
            FreeReviveCount = LocalInfoLogic.m_pIns.GetInt("FreeReviveCount", 0);

            FreeCountPKRoom1 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom1", 0);
            FreeCountPKRoom2 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom2", 0);
            FreeCountPKRoom3 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom3", 0);
            FreeCountPKRoom4 = LocalInfoLogic.m_pIns.GetInt("FreeCountPKRoom4", 0);
        }
        isInit = false;
        // Subscribes to a static event, so this instance stays referenced for as long as that
        // event holds the handler.
        ServerTimeManager.OnDateChangeEvent += onDateChangeEventHandler;
    }

    private void onDateChangeEventHandler(DateTime _newDate) {
        RefreshCurVipInfo();
    }

    /// <summary>
    /// 获得当前Vip等级所拥有的信息
    /// </summary>
    /// <returns></returns>
    public Vip GetVipInfo() {
        return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel);
    }
    /// <summary>
    /// Gives the tier _add levels above the current one unless already at max. From level 0,
    /// GetVipInfo(1) gives tier 1; past 3 it falls to VipManager's default.
    /// </summary>
    public Vip GetVipInfo(int _add) {
        if (IsMaxVipLevel) {
            return GetVipInfo();
        }
        else {
            return Singleton<VipManager>.Instance.GetVipByLevel(CurVipLevel + _add);
        }
    }
    /// <summary>
    /// The initializer runs before the constructor body, so setters used while loading see true.
    /// </summary>
    private bool isInit = true;
}
