/*
 * Routes gameplay analytics calls either to an injected IPGCollect or to static members of
 * CollectInfoManager. Each public method that does anything passes its arguments to a private
 * lowercase counterpart, which makes the actual call. Item, user-id and payment-result reporting
 * go through CurPGCollect, so Init must run before them. Other events go straight to
 * CollectInfoManager. CommonEvent turns a CollectType plus positional string arguments into a
 * named event with a string dictionary.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The constructor is private, so only code inside this class can create an instance.
/// </summary>
public class CollectManager
{
	/// <summary>
	/// Stays null until Init is called, so the item and user-id methods throw
	/// NullReferenceException if they run before Init.
	/// </summary>
	protected IPGCollect CurPGCollect = null;

	private CollectManager ()
	{
	}
	#region  =================================================   底层通用接口 =================================================
	/// <summary>
	/// 道具使用情况（自己获得、修改的）
	/// </summary>
	/// <param name="_id">用户所获得、修改道具的唯一标识</param>
	/// <param name="_label">	道具标签</param>
	public void OnSelfItem(string _id, string _label = "")
	{
		// Delegates to onSelfItem, which forwards to CurPGCollect; when no label is given, an
		// empty string is passed on.
		onSelfItem(_id, _label);
	}
	/// <summary>
	/// 道具使用情况（使用、消耗的）
	/// </summary>
	/// <param name="_useItemName">使用或者消耗道具的名称</param>
	/// <param name="_userItemNum">使用或者消耗道具的数量 </param>
	/// <param name="_getItemName">使用后获得的道具的名称</param>
	/// <param name="_getItemNum">使用后获得的道具的数量</param>
	public void OnUseItem(string _useItemName, string _userItemNum, string _getItemName, string _getItemNum)
	{
		// All four values travel as strings unchanged, so any number formatting is the caller's
		// job.
		onUseItem(_useItemName, _userItemNum, _getItemName, _getItemNum);
	}
	/// <summary>
	/// 每日json上传的唯一道具使用情况（自己获得或者修改的道具），该接口每天每个道具只会发送一次
	/// </summary>
	/// <param name="_id">唯一标识</param>
	/// <param name="_label">标签</param>
	public void OnSelfItemOnce(string _id, string _label = "")
	{
		// Forwarded as is; nothing in this class tracks whether an item was already sent today.
		onSelfItemOnce(_id, _label);
	}
	/// <summary>
	/// 用户的初始化，设定每个用户的ID
	/// </summary>
	/// <param name="_uid">用户的唯一标识</param>
	public void UserIdInit(string _uid)
	{
		// Needs CurPGCollect to be set, the same as the other item calls.
		userIdInit(_uid);
	}
	/// <summary>
	/// 有效曝光接口
	/// </summary>
	public void GameLogin()
	{
		// Goes to a static CollectInfoManager method, so this works even before Init.
		gameLogin();
	}
	/// <summary>
	/// 有效用户接口
	/// </summary>
	public void EffectiveUser()
	{
		effectiveUser();
	}
	#endregion

	#region  =================================================   游戏内通用统计 =================================================
	/// <summary>
	/// 宝箱开启
	/// </summary>
	public void BoxOpen(string _boxType)
	{
	}
	/// <summary>
	/// 用户点击分享
	/// </summary>
	public void ClickShareBtn()
	{
		// Uses the CollectInfoManager.instance singleton rather than CurPGCollect.
		clickShareBtn();
	}
	/// <summary>
	/// 问卷调查
	/// </summary>
	public void QuestionClick()
	{
	}
	/// <summary>
	/// 道具购买
	/// </summary>
	public void ItemBuy(string _itemName)
    {
    }
    /// <summary>
    /// 新角色解锁
    /// </summary>
    /// <param name="_roleName">角色名</param>
    public void RoleUnlockSuccess(string _roleName)
    {
    }
    /// <summary>
    /// 角色购买成功
    /// </summary>
    public void RoleBuySuccess(string _roleName)
    {
    }
	public void CollectLevelInfo(bool _win, int _totalGetNum)
	{
	}
	/// <summary>
	/// 玩家通关里程统计
	/// </summary>
	public void DistanceCollect()
	{
	}
	/// <summary>
	/// 收集一次游戏道具统计信息
	/// </summary>
	public void CollectInfo(TICKET_TYPE tTy)
	{
	}
	/// <summary>
	/// 游戏玩家死亡
	/// </summary>
	public void DeadTypeCollect(DEATH_TYPE _type)
	{
	}
	/// <summary>
	/// 宝藏屋道具的信息统计
	/// </summary>
	public void ItemCollect(int _curType, int _coinNeed, int _num)
	{
	}
	/// <summary>
	/// 收集支付相关道具信息
	/// </summary>
	public void PayItemCollectInfo(PayType _payType)
	{
	}
	/// <summary>
	/// 收集到店转局比例事件
	/// </summary>
	public void DJSEvent(int _roomIndex)
	{
	}
	/// <summary>
	/// 收集用户因超出等待时间而不再等待
	/// </summary>
	public void TimeOutCollect()
	{
	}
	/// <summary>
	/// 购买超级会员统计
	/// </summary>
	public void BuyVipCollect()
	{
	}
	/// <summary>
	/// 收集PK娃娃机费用事件
	/// </summary>
	public void EnterPKFee(int _curModeId, CurrencyTypeValuePair _currency)
	{
	}
	/// <summary>
	/// 收集玩家进入玩家匹配游戏事件
	/// </summary>
	public void ColletEnterPK(int _curModeId)
	{
	}
	/// <summary>
	/// 支付结果统计 - 3.0api
	/// </summary>
	/// <param name="_result">支付成功和失败信息，包括内容和错误码</param>
	/// <param name="_payItem">交易的名称</param>
	public void CollectInfoForPayment(string _result, PayItem _payItem)
	{
		// Parses the result string and reports either a cancel or a failure; see
		// collectInfoForPayment.
		collectInfoForPayment(_result, _payItem);
	}

    public void RoleChipBuySuccess(string _roleName,string _chipNum)
    {
    }

    public void RoleUpgradeSuccess(string _roleName, string _roleLevel, string _costType)
    {
    }

    public void SuitBuySuccess(string _roleName,string _suitName)
    {
    }

    public void PKEnter(string _dec)
    {
    }

    public void GoldExchange(string _coinNum)
    {
    }


	#endregion

  
	public void CommonEvent(CollectType _type, string[] _Array)
	{
		// _Array must hold as many entries as the chosen type reads, or commonEvent throws
		// IndexOutOfRangeException.
		commonEvent(_type, _Array);
	}

	#region =========================================  3.0相关  ======================================== 
	/// <summary>
	/// 注册用户统计 - 3.0api
	/// </summary>
	public void RegisteredUser()
	{
	}

	#endregion
	/// <summary>
	/// 初始化，由 账户登录完成之后 传入。
	/// </summary>
	/// <param name="_pgCollect"></param>
	public void Init(IPGCollect _pgCollect)
	{
		// A later call replaces the earlier collector, and every later forwarded call uses the new
		// one.
		CurPGCollect = _pgCollect;
	}

	#region       //===========================   以下为接口内部方法  ===========================

	private void onSelfItem(string _id, string _label = "")
	{
		CurPGCollect.OnSelfItem(_id, _label);
	}
	private void onUseItem(string _useItemName, string _userItemNum, string _getItemName, string _getItemNum)
	{
		CurPGCollect.OnUseItem(_useItemName, _userItemNum, _getItemName, _getItemNum);
	}
	private void onSelfItemOnce(string _id, string _label)
	{
		CurPGCollect.OnSelfItemOnce(_id, _label);
	}
	private void userIdInit(string _uid)
	{
		CurPGCollect.UserIdInit(_uid);
	}
		
	private void clickShareBtn()
	{
		CollectInfoManager.instance.ClickShareBtn();
	}
		
	/// <summary>
	/// 支付结果回调
	/// </summary>
	private void collectInfoForPayment(string _result, PayItem _payItem)
	{
		// Expects a semicolon-separated string whose second field is a code. A null _result throws
		// here.
		string[] results = _result.Split(';');

		// A result with no ';' gives a single element, so it is dropped without reporting
		// anything.
		if (results.Length < 2)
		{
			return;
		}

		// Example: "x;-1" splits to ["x","-1"] and takes the cancel path. "x;42" goes to
		// PayFailed("42") instead, because every code other than "-1" is treated as a failure.
		if (results[1] == "-1")
		{
            CollectInfoManager.instance.PayCancel();
			// Goes back through the public OnSelfItem and so through CurPGCollect; the label is
			// empty here.
			OnSelfItem("7");
		}
		else
		{
            CollectInfoManager.instance.PayFailed(results[1]);
			// Only this branch reads _payItem, so a null _payItem throws only on the failure path.
			OnSelfItem("10", _payItem.name);
		}
	}

	private void gameLogin()
	{
		CollectInfoManager.GameLogin();
	}

	private void effectiveUser()
	{
		CollectInfoManager.EffectiveUser();
	}

	private void commonEvent(CollectType _type, string [] _Array)
	{
		// A fresh map is built on each call, so keys never carry over between events.
		Dictionary<string,string> map = new Dictionary<string, string>();

		// Read once up front, even for the types that do not include it.
		string deviceID = CollectInfoManager.deviceId;

		switch (_type)
		{
			// Reads _Array[0] to _Array[2]; fewer than three entries throws before anything is
			// sent.
			case CollectType.RoleUpgradeSuccess://角色升级成功事件
				map.Add("DeviceID",deviceID);
				map.Add("RoleName",_Array[0]);
				map.Add("RoleLevel",_Array[1]);
				map.Add("CostType",_Array[2]);
				CollectInfoManager.onEvent("RoleUpgradeSuccess",map);
				break;
			// The only case without DeviceID. Its event name "Suit_Unlock" also differs from the
			// enum name.
			case CollectType.BuyNewClotheEvent://玩家获得新服装
				map.Add("ClothName",_Array[0]);
				map.Add("BuyWay",_Array[1]);
				CollectInfoManager.onEvent("Suit_Unlock",map);
				break;
			// Same shape as SuitIceUnlockSuccess, but it sends a different event name.
			case CollectType.SuitUnlockSuccess://节日装解锁成功
				map.Add("DeviceID",deviceID);
				map.Add("SuitName",_Array[0]);
				CollectInfoManager.onEvent("SuitUnlockSuccess",map);
				break;
			case CollectType.DollClick://抓娃娃机点击数
				map.Add("DeviceID",deviceID);
				map.Add("WawaId",_Array[0]);
				CollectInfoManager.onEvent("DollClick",map);
				break;
			case CollectType.PKSlotTicket://PK机票类型
				map.Add("DeviceID",deviceID);
				map.Add("TicketType",_Array[0]);
				CollectInfoManager.onEvent("PKSlotTicket",map);
				break;
			// Sent as "Share_Finish", not as the enum name.
			case CollectType.ShareSuccess://分享完成
				map.Add("DeviceID",deviceID);
				CollectInfoManager.onEvent("Share_Finish",map);
				break;
			// Takes no array entries, so _Array may be empty or null for this type.
			case CollectType.ChampionshipStart:
				map.Add("DeviceID",deviceID);
				CollectInfoManager.onEvent("ChampionshipStart",map);
				break;
			case CollectType.QuestionDone:
				map.Add("DeviceID",deviceID);
				CollectInfoManager.onEvent("QuestionDone",map);
				break;
			case CollectType.SuitBoxUnlockSuccess:
				map.Add("DeviceID",deviceID);
				map.Add("Dec",_Array[0]);
				CollectInfoManager.onEvent("SuitBoxUnlockSuccess",map);
				break;
			case CollectType.ItemUpgrade://道具升级
				map.Add("DeviceID",deviceID);
				map.Add("ItemName",_Array[0]);
				map.Add("ItemLevel",_Array[1]);
				CollectInfoManager.onEvent("ItemUpgrade",map);
				break;
			case CollectType.QuestionWrong:
				map.Add("DeviceID",deviceID);
				CollectInfoManager.onEvent("QuestionWrong",map);
				break;
			// CostGem is whatever string the caller passes; it is not converted to a number.
			case CollectType.QuestionTime:
				map.Add("DeviceID",deviceID);
				map.Add("CostGem",_Array[0]);
				CollectInfoManager.onEvent("QuestionTime",map);
				break;
			case CollectType.SuitIceUnlockSuccess:
				map.Add("DeviceID",deviceID);
				map.Add("SuitName",_Array[0]);
				CollectInfoManager.onEvent("SuitIceUnlockSuccess",map);
				break;
			case CollectType.BoxUnlockOpen://道具宝箱开启
				map.Add("DeviceID",deviceID);
				map.Add("BoxType",_Array[0]);
				CollectInfoManager.onEvent("BoxUnlockOpen",map);
				break;
			case CollectType.EndlessStart://进入无尽关卡
				map.Add("DeviceID",deviceID);
				CollectInfoManager.onEvent("EndlessStart",map);
				break;
			
			// Any other CollectType builds no event and sends nothing, and _Array is ignored.
			default:
				break;
		}

	}

	#endregion //===========================   以上为接口内部方法  ===========================

}
