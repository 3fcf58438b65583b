/*
 * Flashes the SweepLight objects one at a time, each for ChangePicTime, then hides them all and
 * waits WaitTime before repeating.
 */
using UnityEngine;

public class CharPanelSweepLight : MonoBehaviour {
	public GameObject[] SweepLight;
	private bool isStart;
	public float ChangePicTime=0.1f;
	public float WaitTime=1f;
	float m_Timer;
	float m_HoldOnTimer;
	int picNumber;
	// Use this for initialization
	void Start(){
				for (int i = 0; i < SweepLight.Length; i++) {
						SweepLight[i].SetActive (false);
				}
		}
	// Update is called once per frame
	void Update () {
		if(isStart)
		{
			m_Timer+=Time.deltaTime;
			if(m_Timer>=ChangePicTime)
			{
			m_Timer=0;
			allSetFalse();
			// After the last object, one more ChangePicTime tick passes with everything hidden
			// before the sweep ends.
			if(picNumber>=SweepLight.Length)
			{
				isStart=false;
				picNumber=0;	
			}
			else
			{
				SweepLight[picNumber].SetActive(true);
				
				picNumber++;
			}
			}
		
		}
		// This also runs at startup, so the first sweep begins only after WaitTime.
		if(!isStart)
		{
			m_HoldOnTimer+=Time.deltaTime;
			if(m_HoldOnTimer>=WaitTime)
			{
				m_HoldOnTimer=0;
				isStart=true;
			}
		
		}

	}
	void allSetFalse(){
				for (int i=0;i<SweepLight.Length;i++) {
						SweepLight [i].SetActive (false);
				}	
		}
}
