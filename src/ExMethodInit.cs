/*
 * Calls ExMethod.Init from Awake, before the scene's Start callbacks.
 */
using UnityEngine;

public class ExMethodInit : MonoBehaviour {

	void Awake () 
    {
        ExMethod.Init();
	}
}
