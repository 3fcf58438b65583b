/*
 * Toggles its own GameObject's active state on each call.
 */
using UnityEngine;

public class SetObjActive : MonoBehaviour {

	public void SetActive_ ()
	{
        this.gameObject.SetActive(!this.gameObject.activeInHierarchy);
	}
}
