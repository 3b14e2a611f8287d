/*
 * Thin static wrappers that pass each message or exception unchanged to Unity's Debug log, error,
 * warning or exception output.
 */
using UnityEngine;
using System;

public static class DebugTORDALOR {
	
	public static void Log(System.Object message) {
		
		Debug.Log(message);
		
		
	}
	
	public static void LogError(System.Object message) {
		
		
		Debug.LogError (message);

		
		
	}
	
    public static void LogWarning(System.Object message) {
		
		
		Debug.LogWarning (message);

		
	}
	
	public static void LogException(Exception exception) {

		Debug.LogException(exception);
		
		
	}
}
