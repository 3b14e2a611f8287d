/*
 * Contract for receiving a message as a numeric id, a module id, string arguments and raw bytes.
 */
using System;

namespace miberen
{
	public interface INativeMessageReceiver
	{
		void OnNativeMessageReceived(Int32 messageIdentifier, String moduleIdentifier, String[] messageArguments, byte[] binaryData);
	}
}
