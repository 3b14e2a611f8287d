/*
 * Defines the abstract dialog backend contract. It also defines an Android backend that forwards
 * init, dispose and show requests to a static Java manager class through AndroidJavaClass. All
 * instances share one Java class object, which is configured once with the manager's name and the
 * button callback method name.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
    /// <summary>
	/// The base class of the dialog backends.
	/// </summary>
	public abstract class DialogConnector : AbstractBackendConnector
	{
        /// <summary>
        /// Must match the manager's private callback method name, because that method is invoked by
        /// name through Unity messaging.
        /// </summary>
        protected const string CALLBACK_FIRE_ON_DIALOG_BUTTON_PRESSED = "fireOnDialogButtonPressed";

        public abstract bool RequestDialog(galrerel.DialogManager.RequestType requestType);

        public abstract void OnDialogButtonClicked(int buttonNumber);

	    public DialogConnector(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType,  moduleClass)
		{
		}
    }

    /// <summary>
    /// Android implementation of the dialog backend thats wraps a Java dialog manager. The Java dialog manager is
    /// communicated via AndroidJavaClass.
    /// </summary>
    class DialogConnectorJava : DialogConnector
    {
        public DialogConnectorJava(string moduleIdentifier, string moduleType, string moduleClass) : base(moduleIdentifier, moduleType, moduleClass)
        {
        }

        /// <summary>
        /// The first Init of any instance creates and configures it, so Dispose and RequestDialog
        /// depend on an Init having run.
        /// </summary>
        private static AndroidJavaClass sManagerClass = null;

        public override bool Init()
        {
            if (sManagerClass == null)
            {
                sManagerClass = new AndroidJavaClass("com.hg.android.cocos2dx.galrerel.DialogManager");
                sManagerClass.CallStatic("configure", galrerel.DialogManager.Instance.name, CALLBACK_FIRE_ON_DIALOG_BUTTON_PRESSED);
            }

            // Sends the backend data as it stands at this call, so wrappers must fill in their
            // defaults before calling Init.
            return sManagerClass.CallStatic<bool>("init", ModuleIdentifier, ModuleClass, convertDictionary(galrerel.DialogManager.Instance.GetBackendData(ModuleIdentifier)));
        }

        public override void Dispose()
        {
            sManagerClass.CallStatic("dispose", ModuleIdentifier);
        }

        public override bool RequestDialog(galrerel.DialogManager.RequestType requestType)
        {
            // The Java call returns nothing, so true is reported without knowing whether a dialog
            // appeared.
            sManagerClass.CallStatic("requestDialog", (int)requestType, ModuleIdentifier);

            return true;
        }

        public override void OnDialogButtonClicked(int buttonNumber)
        {
        }
    }
}
