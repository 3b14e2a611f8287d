/*
 * Base for ad modules: it declares the four ad operations each backend implements. It also names
 * the AdManager fire methods that backends use to report events back.
 */
using UnityEngine;

namespace miberen
{
	public abstract class AdConnector : AbstractBackendConnector
	{
		/// <summary>
		/// Each value must match a method name in AdManager exactly, because the reply is delivered
		/// by that name.
		/// </summary>
		protected const string CALLBACK_AD_RECEIVED = "fireOnAdReceived";
		protected const string CALLBACK_AD_FAILED = "fireOnAdFailed";
		protected const string CALLBACK_PRESENT_AD = "fireOnPresentAd";
		protected const string CALLBACK_AD_DISMISSED = "fireOnAdDismissed";
		protected const string CALLBACK_LEAVE_APPLICATION = "fireOnLeaveApplication";
		protected const string CALLBACK_REMOVE_AD_BUTTON_PRESSED = "fireOnRemoveAdButtonPressed";

		public AdConnector(string moduleIdentifier, string moduleType, string moduleClass)
			: base(moduleIdentifier, moduleType, moduleClass)
		{
		}

		public abstract void RequestAd();
		public abstract bool GetAdVisibility();
		public abstract void SetAdVisibility(bool visible);
		public abstract Vector2 GetAdDimension();
	}
}
