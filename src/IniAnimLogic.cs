using UnityEngine;

public class IniAnimLogic : MonoBehaviour
{
	public void Invoke_Tiger()
	{
		TigerAnim.Play("InitTigerAnim");
		SoundController.m_pIns.PlaySoundByName("Tiger", false);
		// The idle loop is scheduled for the intro clip's length, so a retimed clip shifts the
		// switch with it. A tap during the intro drops the switch it had queued.
		CancelInvoke("tigerPlayIdle");
		Invoke("tigerPlayIdle", TigerAnim["InitTigerAnim"].length);
	}

	private void tigerPlayIdle()
	{
		TigerAnim.Play("InitTigerAnim1");
	}

	public void Invoke_Tomatoes()
	{
		TomatoesAnim.Play("InitTomatoesAnim");
		SoundController.m_pIns.PlaySoundByName("Suger", false);
		// Each call replaces the idle switch that an earlier tap queued.
		CancelInvoke("tomatoesPlayIdle");
		Invoke("tomatoesPlayIdle", TomatoesAnim["InitTomatoesAnim"].length);
	}

	private void tomatoesPlayIdle()
	{
		TomatoesAnim.Play("InitTomatoesAnim1");
	}

	public Animation TigerAnim;

	public Animation TomatoesAnim;
}
