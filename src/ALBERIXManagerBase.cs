/*
 * MonoBehaviour base whose three payment-channel setup hooks do nothing unless overridden.
 */
using UnityEngine;

public class ALBERIXManagerBase : MonoBehaviour {
    public virtual void InitSMSPayChannel() { }

    public virtual void InitGooglePayChannel() { }

	public virtual void InitApplePayChannel() { }
}
