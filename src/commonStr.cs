/*
 * A lazily created singleton that holds fixed identifier strings shared by callers through
 * CommonStr.Instance.
 */
using UnityEngine;

public class CommonStr
{
	//单例
	private static CommonStr instance = null;
	private  CommonStr ()  {
	}
	public static CommonStr Instance
	{
		get {
			// Double-checked locking: the outer check skips the lock once the instance exists, and
			// the inner check stops two threads that both passed the outer one from each creating
			// an instance.
			if (instance == null) {
				lock (lockHelper) {
					if (instance == null)
						instance = new CommonStr ();
				}
			}
			return instance;
		}
		// The private setter ignores any assigned value, so the instance is only ever set through
		// the getter.
		private set{}
	}
	//同步锁
	private static readonly object lockHelper = new object ();
	public string FlowerCarStr = "FlowerCar";
	public string CarStr = "Car";
	public string BridgeStr = "Bridge";
	public string DeathStr = "Death";
	public string RivalStr = "Rival";
	public string PlayerStr = "Player";
	public string WeaponStr = "Weapon";
	public string BossWeaponStr = "BossWeapon";
	public string BounceTrickStr = "BounceTrick";
	public string DeBounceTrickStr = "DeBounceTrick";
	public string AccelerateTrickStr = "AccelerateTrick";
	public string DecelerateTrickStr = "DecelerateTrick";
	public string MudTrickStr = "MudTrick";
	public string SlowActionStr = "SlowAction";
    public string Monster = "ChestMonster";
}
