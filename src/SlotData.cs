/*
 * Fixed layout and speed constants for a six-row slot reel, 84 units per row.
 */
using UnityEngine;

public class SlotData  
{

    public static float HEIGHT_ONE = 84;
    public static float HEIGHT_COLUME = 84*6;

	public static float MAX_HEIGHT = -38;
	public static float MIN_HEIGHT = -458;
	
	public static float TURN_HEIGHT = 46;

    public static float MAX_SPEED = -1500;
    public static float MIN_SPEED = 100;
	
	/// <summary>
	/// The positions run -122, -206, -290, -374, -458, then -38, which is MIN_HEIGHT plus five
	/// rows.
	/// </summary>
	public  static float[] ITEM_POS = new float[6]{MIN_HEIGHT+HEIGHT_ONE*4,MIN_HEIGHT+HEIGHT_ONE*3,MIN_HEIGHT+HEIGHT_ONE*2,MIN_HEIGHT+HEIGHT_ONE,MIN_HEIGHT,MAX_HEIGHT};
}
