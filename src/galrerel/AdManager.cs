/*
 * Routes the game's ad calls to ad modules and the modules' replies back to listeners. Each public
 * call does nothing, or returns false or a zero size, until the manager is initialized and
 * GetModule finds a module for the identifier; a null identifier is passed on to GetModule as it
 * is. Modules answer by sending a message named after one of the private fire methods. That method
 * passes the reply to each delegate that GetDelegates returns for the module.
 */
using UnityEngine;

using miberen;

namespace galrerel
{
	[Plugin] public class AdManager : AbstractManager<AdManager, AdConnector, AdManager.Delegate>
	{
		public interface Delegate
		{
			void OnAdReceived(string moduleIdentifier);
			void OnAdFailed(string moduleIdentifier, Error errorCode);
			void OnPresentAd(string moduleIdentifier);
			void OnAdDismissed(string moduleIdentifier);
			void OnLeaveApplication(string moduleIdentifier);
			void OnRemoveAdButtonPressed(string moduleIdentifier);
		}

		public enum Error {
			ERROR_NO_ERROR = 0,
			ERROR_NETWORK = 1,
			ERROR_NO_FILL = 2,
			ERROR_INVALID_REQUEST = 3,
			ERROR_UNKNOWN = 4
		}

		public void RequestAd(string moduleIdentifier = null)
		{
			if (IsInitialized) {
				AdConnector module = GetModule(moduleIdentifier);
				if (module != null) {
					module.RequestAd();
				}
			}
		}

		public bool GetAdVisibility(string moduleIdentifier = null)
		{
			if (IsInitialized) {
				AdConnector module = GetModule(moduleIdentifier);
				if (module != null) {
					return module.GetAdVisibility();
				}
			}
			return false;
		}

		public void SetAdVisibility(bool visible, string moduleIdentifier = null)
		{
			if (IsInitialized) {
				AdConnector module = GetModule(moduleIdentifier);
				if (module != null) {
					module.SetAdVisibility(visible);
				}
			}
		}

		public Vector2 GetAdDimension(string moduleIdentifier = null)
		{
			if (IsInitialized) {
				AdConnector module = GetModule(moduleIdentifier);
				if (module != null) {
					return module.GetAdDimension();
				}
			}
			// Without an initialized manager or a module, the size is reported as zero by zero.
			return Vector2.zero;
		}

		public static void RegisterPlugin()
		{
			PluginRegistry.RegisterPlugin(new PluginDescriptor("AdManager", "1.0.0", string.Empty));
		}

		/// <summary>
		/// The fire methods are invoked by name through the connectors' callback strings, so
		/// renaming one cuts off that reply.
		/// </summary>
		private void fireOnAdReceived(string moduleIdentifier)
		{
			foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnAdReceived(moduleIdentifier);
			}
		}

		/// <summary>
		/// The argument is "identifier#code". For example, "banner#2" gives module "banner" and
		/// ERROR_NO_FILL. A string without # throws at arr[1], a code that isn't a number throws
		/// FormatException, and any parsed number is cast to Error unchecked.
		/// </summary>
		private void fireOnAdFailed(string args)
		{
			string[] arr = args.Split('#');
			string moduleIdentifier = arr[0];
			Error errorCode = (Error)int.Parse(arr[1]);
			foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnAdFailed(moduleIdentifier, errorCode);
			}
		}

		private void fireOnPresentAd(string moduleIdentifier)
		{
			foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnPresentAd(moduleIdentifier);
			}
		}

		private void fireOnAdDismissed(string moduleIdentifier)
		{
			foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnAdDismissed(moduleIdentifier);
			}
		}

		private void fireOnLeaveApplication(string moduleIdentifier)
		{
			foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnLeaveApplication(moduleIdentifier);
			}
		}

		private void fireOnRemoveAdButtonPressed(string moduleIdentifier)
		{
			foreach (Delegate d in GetDelegates(moduleIdentifier)) {
				d.OnRemoveAdButtonPressed(moduleIdentifier);
			}
		}

		/// <summary>
		/// Supplies AdBackendDummy, which never shows an ad and answers every request with
		/// ERROR_NO_FILL.
		/// </summary>
		protected override AdConnector CreateDummyConnector(string moduleIdentifier)
		{
			return new AdBackendDummy(moduleIdentifier);
		}
	}
}
