/*
 * An ad module that does nothing: it never shows an ad, reports a zero size and answers each ad
 * request with a failure.
 */
using UnityEngine;
using galrerel;

namespace miberen
{
	public class AdBackendDummy : AdConnector
	{
		public AdBackendDummy(string moduleIdentifier)
			: base(moduleIdentifier, "dummy", string.Empty)
		{
		}

		public override bool Init()
		{
			return true;
		}

		public override void Dispose()
		{
		}

		public override void RequestAd()
		{
			// The failure reaches AdManager.fireOnAdFailed as "identifier#2", which parses to
			// ERROR_NO_FILL.
			AdManager.Instance.SendMessage(CALLBACK_AD_FAILED,
				ModuleIdentifier + "#" + ((int)AdManager.Error.ERROR_NO_FILL));
		}

		public override bool GetAdVisibility()
		{
			return false;
		}

		public override void SetAdVisibility(bool visible)
		{
		}

		public override Vector2 GetAdDimension()
		{
			return Vector2.zero;
		}
	}
}
