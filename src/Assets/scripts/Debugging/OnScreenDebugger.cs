using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Debug screen for touch events etc.
/// </summary>
public class OnScreenDebugger : MonoBehaviour
{
	private const int MAX_LINES = 20;
	private GUIText[] lines;
	private Queue<MessageInfo> messages;
	
	private void Start()
	{
		// prevent debug stuff on build versions
		if(!Debug.isDebugBuild)
		{
			// In non-debug builds lines and messages stay null and no callback is registered, so
			// OnLog must keep its own guard.
			return;
		}
		
		// instantiate lines
		lines = new GUIText[MAX_LINES];
		
		// also instantiate the messages queue
		messages = new Queue<MessageInfo>();
		
		for (int i = 0; i < lines.Length; i++) 
		{
			GameObject debugLineObject = new GameObject("Debug Line");
			lines[i] = debugLineObject.AddComponent<GUIText>();
			lines[i].transform.parent = transform;
			
			// also set starting position for each line
			lines[i].transform.position = new Vector3(0,1,0);
			lines[i].alignment = TextAlignment.Left;
			lines[i].anchor = TextAnchor.UpperLeft;
			lines[i].pixelOffset = new Vector2(10, -10 + (i * (-20)));
			lines[i].text = string.Empty;
		}
		
		// register the callback for the debugLog
		Application.RegisterLogCallback(OnLog);	
	}
	
	/// <summary>
	/// writes all incoming Messages to a queue and shows them on screen
	/// </summary>
	public void OnLog(string logMessage, string stackTrace, LogType type)
	{
		// prevent debug stuff on build versions
		if(!Debug.isDebugBuild)
		{
			return;
		}
		
		// if we've accumulated enough messages, remove the oldest one
		if (messages.Count >= MAX_LINES)
		{
			messages.Dequeue();
		}
		
		// add message data and enqueue it
		messages.Enqueue(new MessageInfo(logMessage, stackTrace, type));

		// write the messages to the respective lines from the inbetween queue
		int counter = 0;
		// Oldest message goes to the top line and the newest to the bottom. The stack trace is
		// stored but not shown.
		foreach (MessageInfo msg in messages) 
		{
			lines[counter].text = msg.logMessage;
			
			switch (msg.type) 
			{
				case LogType.Assert:
					lines[counter].color = Color.cyan;
					break;
				case LogType.Error:
					lines[counter].color = Color.red;
					break;
				case LogType.Exception:
					lines[counter].color = Color.red;
					break;	
				case LogType.Log:
					lines[counter].color = Color.white;
					break;
				case LogType.Warning:
					lines[counter].color = Color.yellow;
					break;
			}
			
			counter++;
		}
	}
	
	private void OnGUI()
	{
	}
	
	private void OnDestroy()
	{
		// unregister the callback for the debugLog
		Application.RegisterLogCallback(null);
	}
	
	private struct MessageInfo
	{
		public string logMessage;
		public string stackTrace;
		public LogType type;
		
		public MessageInfo(string logMessage, string stackTrace, LogType type)
		{
			this.logMessage = logMessage;
			this.stackTrace = stackTrace;
			this.type = type;
		}
	}
}
