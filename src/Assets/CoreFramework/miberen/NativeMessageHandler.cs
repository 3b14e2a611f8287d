/*
 * Carries messages from Android Java code into Unity. JavaProxy implements a Java listener
 * interface, converts each callback's Java list arguments into a string array and an optional byte
 * array, and queues a NativeMessage. Queued messages reach their INativeMessageReceiver only when
 * ProcessMessages runs, which CoreFrameworkObject calls on every Update, so receivers get them
 * during Unity's frame update in the order they were queued.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace miberen
{

	public class NativeMessage
	{
		private INativeMessageReceiver mReceiver;
		private Int32 mMessageIdentifider;
		private String mModuleIdentifier;
		private String[] mMessageArguments;
		private byte[] mMessageData;

		public NativeMessage(INativeMessageReceiver receiver, Int32 messageIdentifider, String moduleIdentifier, String[] messageArguments, byte[] messageData)
		{
			mReceiver = receiver;
			mMessageIdentifider = messageIdentifider;
			mModuleIdentifier = moduleIdentifier;
			mMessageArguments = messageArguments;
			mMessageData = messageData;
		}

		/// <summary>
		/// A message with a null receiver is dropped without notice.
		/// </summary>
		public void send()
		{
			if (mReceiver != null)
			{
				mReceiver.OnNativeMessageReceived(mMessageIdentifider, mModuleIdentifier, mMessageArguments, mMessageData);
			}
		}
	}

	public class NativeMessageHandler
	{
		
		/// <summary>
		/// Double buffer: producers append to bufferedMessages under messageLock, and
		/// ProcessMessages swaps the two lists so it can dispatch without holding the lock.
		/// </summary>
		private static List<NativeMessage> currentMessages = new List<NativeMessage>();
		private static List<NativeMessage> bufferedMessages = new List<NativeMessage>();
		private static object messageLock = new object ();
		
		/// <summary>
		/// The proxy wraps the receiver; messages from it reach the receiver only through
		/// ProcessMessages.
		/// </summary>
		public static object CreateNativeDelegate(INativeMessageReceiver receiver)
		{
			return new JavaProxy(receiver);
		}
		
		public static void OnMessageReceived(NativeMessage message)
		{
			lock (messageLock)
			{
				bufferedMessages.Add(message);
			}
		}
		
		public static void ProcessMessages()
		{
			lock (messageLock)
			{
				// After the swap, new messages go into the emptied list, including any queued by a
				// receiver during send, and are dispatched on the next call.
				List<NativeMessage> temp = bufferedMessages;
				bufferedMessages = currentMessages;
				currentMessages = temp;
			}
			
			foreach (NativeMessage message in currentMessages)
            {
                message.send();
			}
			
			// Leaves this list empty for the next swap.
			currentMessages.Clear();
		}
	}

    public class JavaProxy : AndroidJavaProxy
	{	
		private INativeMessageReceiver mReceiver;
		
		public JavaProxy(INativeMessageReceiver receiver) : base("com.hg.android.cocos2dx.galrerel.INativeMessageReceiver")
		{   
			mReceiver = receiver;
		}
		
		/// <summary>
		/// Invoked by name from Java through AndroidJavaProxy; it only queues the message under the
		/// handler's lock and never calls the receiver directly. A null Java object leaves the
		/// matching array null.
		/// </summary>
		private void onNativeMessageReceived (Int32 messageIdentifier, String moduleIdentifier, AndroidJavaObject messageArguments, AndroidJavaObject messageData)
		{
			String[] stringArray = null;
			if (messageArguments != null && messageArguments.GetRawObject() != IntPtr.Zero)
			{
				int noStrings = messageArguments.Call<int>("size");
				stringArray = new String[noStrings];
				for (int i = 0; i < noStrings; i++)
				{
					stringArray[i] = messageArguments.Call<String>("get", i);
				}
			}
			
			byte[] dataArray = null;
			if (messageData != null && messageData.GetRawObject() != IntPtr.Zero)
			{
				int noArrays = messageData.Call<int>("size");
				// Bytes are taken only when the list holds exactly one array; zero or several
				// leave dataArray null.
				if (noArrays == 1)
				{
					AndroidJavaObject onearray = messageData.Call<AndroidJavaObject>("get", 0);
					dataArray = AndroidJNIHelper.ConvertFromJNIArray<byte[]>(onearray.GetRawObject());
					// Releases the temporary Java reference once the bytes have been converted
					// into the managed array.
					onearray.Dispose();
				}
			}

			NativeMessage message = new NativeMessage(mReceiver, messageIdentifier, moduleIdentifier, stringArray, dataArray);
			NativeMessageHandler.OnMessageReceived(message);
		}
	}
}
