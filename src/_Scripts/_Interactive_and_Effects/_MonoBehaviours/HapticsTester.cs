/*
 * Debug GUI with two large buttons that start or stop built-in haptic effect 112. Any exception
 * from either call is caught and ignored.
 */
using UnityEngine;

public class HapticsTester : MonoBehaviour {

	void OnGUI()
	{
		if(GUI.Button(new Rect(10.000f, 70.000f, 200.000f, 200.000f), "Start Haptic Test"))
		{
			try
			{
				TouchSense.instance.playBuiltinEffect(112);
			}
			catch(System.Exception)
			{
			}
		}

		if(GUI.Button(new Rect(10.000f, 270.000f, 200.000f, 200.000f), "Stop Haptic Test"))
		{
			try
			{
				TouchSense.instance.stopPlayingBuiltinEffect();
			}
			catch(System.Exception)
			{
			}
		}
	}
}
