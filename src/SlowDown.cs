/*
 * Gives a speed that falls linearly from an initial value over time and is clamped at zero; Update
 * is called once per frame.
 */
using UnityEngine;

public class SlowDown
{
	private float slowRate;

	private float initSpeed;

	private float timeCount;

	private float curSpeed;

	public SlowDown (float _disLength, float _initSpeed)
	{
		Init (_disLength, _initSpeed);
	}

	public void Init (float _disLength, float _initSpeed)
	{
		initSpeed = _initSpeed;
		// With v=10 and d=15 the rate is 3·100/2/15 = 10, so the speed reaches 0 after 1 second,
		// having covered 5 units, one third of _disLength.
		slowRate = 3 * _initSpeed * _initSpeed / 2 / _disLength;
		timeCount = 0f;
		curSpeed = 0f;
	}

	public float Update ()
	{
		this.timeCount += Time.deltaTime; 
		this.curSpeed = initSpeed - this.timeCount * this.slowRate; 
		return (curSpeed > 0) ? curSpeed : 0;
	}
}
