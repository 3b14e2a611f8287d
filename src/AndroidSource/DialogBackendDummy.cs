using UnityEngine;
using galrerel;

namespace miberen
{
    /// <summary>
    /// Internal class. Dummy implementation of the dialog backend.
    /// </summary>
    public class DialogBackendDummy : DialogConnector
    {
        /// <summary>
        /// Uses the fixed module type "dummy" and an empty module class.
        /// </summary>
        public DialogBackendDummy(string moduleIdentifier) : base(moduleIdentifier, "dummy", string.Empty)
        {
        }
		
		public override bool Init()
		{
		    return true;
		}
		
		public override void Dispose()
		{
		}

        public override bool RequestDialog(galrerel.DialogManager.RequestType requestType)
        {
            return false;
        }

        public override void OnDialogButtonClicked(int buttonNumber)
        {
        }
    }
}
