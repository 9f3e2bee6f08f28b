/*
 * Maps layout values authored for a 960x640 reference screen onto the actual screen. The
 * proportional helpers scale x by Screen.width and y by Screen.height. The aspect-based helpers
 * scale x by the screen's aspect relative to the 3:2 reference, and leave y alone except in
 * getMultiObjectY.
 */
using UnityEngine;

public class Utils {

	public Utils ()
	{

	}

	public static float getX(float valX)
	{
		// A value of 480 becomes 50 percent, which is half of Screen.width. The percent step
		// cancels out.
		float x = (valX / 960f) * 100;

		return (x / 100) * Screen.width;
	}

	public static float getY(float valY)
	{
		float y = (valY / 640f) * 100;

		return (y / 100) * Screen.height;
	}

	public bool isBackKeyPressed()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			return true;
		}
		return false;
	}

	public static float percX(float valX)
	{
		float x = (valX / 960f) * 100;
		
		return (x / 100) * Screen.width;
	}
	
	public static float percY(float valY)
	{
		float y = (valY / 640f) * 100;
		
		return (y / 100) * Screen.height;
	}

	public static Vector3 getVector3(Vector3 vect)
	{
		// The result equals x*(width/height)/1.5. For example, x=3 on a 1920x1080 screen gives
		// 2*1.778≈3.56, while y and z pass through unchanged.
		vect.x = ((vect.x * 640.0f) / 960.0f) * Screen.width / Screen.height;
		return vect;
	}

	/// <summary>
	/// Only scale x and position x are rescaled.
	/// </summary>
	public static void makeMultiresObject(Transform obj)
	{
		float x = (obj.localScale.x  * 640.0f / 960.0f)* Screen.width / Screen.height;
		
		obj.localScale = new Vector3(x,obj.localScale.y,obj.localScale.z);

		x = (obj.localPosition.x * 640.0f / 960.0f) * Screen.width / Screen.height;

		obj.localPosition = new Vector3(x, obj.localPosition.y, obj.localPosition.z);
	}

	public static float getMultiObjectX(Transform obj)
	{
		return (obj.localScale.x  * 640.0f / 960.0f)* Screen.width / Screen.height;
	}

	public static float getMultiObjectY(Transform obj)
	{
		// This uses 960/640 rather than 640/960, so y=1 on a 1920x1080 screen gives
		// 1.5*1.778≈2.67.
		return (obj.localScale.y * 960.0f / 640.0f)* Screen.width / Screen.height;
	}
	
	public static float getMultiObjPosX(float x)
	{
		return (x * 640.0f / 960.0f) * Screen.width / Screen.height;
	}

  public static bool isInternetConnected()
  {
    return Application.internetReachability == NetworkReachability.ReachableViaLocalAreaNetwork || Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork;
  }
}
