/*
 * Defines one class per runtime platform, each answering whether a platform bit mask includes it
 * and supplying device details: application version, language, OS version and vibration support.
 * The base class returns fixed defaults (version "1.0.0", language "en_US", OS version 1.0, no
 * vibration), which most subclasses keep. Each MatchesPlatform tests the subclass's own flag from
 * galrerel.Platform with a bitwise AND. The Android class reads its details from a Java class
 * through JNI, and the Windows Store and Windows Phone classes take the language from the current
 * UI culture.
 */
using System;
using UnityEngine;
using miberen;

namespace miberen
{
	public abstract class AbstractPlatform
	{
		/// <summary>
		/// True when the mask contains every bit of this platform's flag; for example, a mask made
		/// by OR-ing the ANDROID and IOS flags satisfies both Android and IPhonePlayer.
		/// </summary>
		public abstract bool MatchesPlatform(int platform);
	
		public virtual String GetApplictionVersion()
		{
			return "1.0.0";
		}
		
		public virtual String GetLanguage()
		{
			// Locale.Default splits a string of this shape by position into language "en" and
			// country "US".
			return "en_US";
		}
		
		public virtual float GetOSVersion()
		{
			return 1.0f;
		}
		
		public virtual bool HasVibration()
		{
			return false;
		}
	}

	/// <summary>
	/// Never matches, so every mask other than Platform.ALL fails; AbstractManager tests ALL before
	/// calling MatchesPlatform, so ALL entries still apply.
	/// </summary>
	public class DummyPlatform : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return false;
		}
	}
	
	public class Android : AbstractPlatform
	{
		/// <summary>
		/// Handle to the Java application class; each getter below makes a static JNI call on it,
		/// looked up by method name at call time.
		/// </summary>
		AndroidJavaClass mJavaClass;
		
		public Android()
		{
			mJavaClass = new AndroidJavaClass("com.hg.android.cocos2dx.Application");
		}
		
		public override String GetApplictionVersion()
		{
			return mJavaClass.CallStatic<String>("getVersion"); 
		}
			
		public override String GetLanguage()
		{
			return mJavaClass.CallStatic<String>("getLanguage"); 
		}
		
		public override float GetOSVersion()
		{
			// The Java method returns an int, widened to float here, so the result never has a
			// fractional part.
			return mJavaClass.CallStatic<int>("getOSVersion"); 
		}
		
		public override bool HasVibration()
		{
			return mJavaClass.CallStatic<bool>("hasVibration"); 
		}
		
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.ANDROID) == galrerel.Platform.ANDROID;
		}
	}

	/// <summary>
	/// Inherits BlackBerryPlayer's match on the BLACKBERRY flag along with the base defaults.
	/// </summary>
	public class BB10Player : BlackBerryPlayer
	{
	}
	
	public class BlackBerryPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.BLACKBERRY) == galrerel.Platform.BLACKBERRY;
		}
	}

	public class FlashPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.FLASH) == galrerel.Platform.FLASH;
		}
	}
	
	public class IPhonePlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.IOS) == galrerel.Platform.IOS;
		}
	}
	
	public class LinuxPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.LINUX) == galrerel.Platform.LINUX;
		}
	}
	
	/// <summary>
	/// The three Windows Store classes all test WINDOWS_RT, so one mask covers every processor
	/// architecture.
	/// </summary>
	public class MetroPlayerARM : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WINDOWS_RT) == galrerel.Platform.WINDOWS_RT;
		}
		
		public override String GetLanguage()
		{
			// A culture name such as "de-DE" has the five-character layout Locale.Default expects;
			// a neutral name like "de" is shorter, and Locale.Default turns that into Locale.US.
			return  System.Globalization.CultureInfo.CurrentUICulture.Name;
		}
		
		public override String GetApplictionVersion()
		{
			return PlatformTools.GetApplicationVersion();
		}
	}

	public class MetroPlayerX64 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WINDOWS_RT) == galrerel.Platform.WINDOWS_RT;
		}
		
		public override String GetLanguage()
		{
			return  System.Globalization.CultureInfo.CurrentUICulture.Name;
		}
		
		public override String GetApplictionVersion()
		{
			return PlatformTools.GetApplicationVersion();
		}
		
	}

	public class MetroPlayerX86 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WINDOWS_RT) == galrerel.Platform.WINDOWS_RT;
		}
		
		public override String GetLanguage()
		{
			return  System.Globalization.CultureInfo.CurrentUICulture.Name;
		}
		
		public override String GetApplictionVersion()
		{
			return PlatformTools.GetApplicationVersion();
		}
		
	}

	public class NaCl : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.NACL) == galrerel.Platform.NACL;
		}
	}

	public class OSXDashboardPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.OSX_DASHBOARD) == galrerel.Platform.OSX_DASHBOARD;
		}
	}
	
	/// <summary>
	/// OSXEditor and WindowsEditor both test EDITOR, so editor-only configuration applies in either
	/// editor.
	/// </summary>
	public class OSXEditor : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.EDITOR) == galrerel.Platform.EDITOR;
		}
	}
	
	public class OSXPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.MACOSX) == galrerel.Platform.MACOSX;
		}
	}
	
	/// <summary>
	/// OSXWebPlayer and WindowsWebPlayer share the WEB flag and cannot be told apart by a mask.
	/// </summary>
	public class OSXWebPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WEB) == galrerel.Platform.WEB;
		}
	}

	public class PS3 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.PS3) == galrerel.Platform.PS3;
		}
	}

	public class PS4 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.PS4) == galrerel.Platform.PS4;
		}
	}
	
	public class PSMPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.PSM) == galrerel.Platform.PSM;
		}
	}
	
	public class PSP2 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.PSP2) == galrerel.Platform.PSP2;
		}
	}
	
	public class SamsungTVPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.SAMSUNG_TV) == galrerel.Platform.SAMSUNG_TV;
		}
	}

	public class TizenPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.TIZEN) == galrerel.Platform.TIZEN;
		}
	}
	
	/// <summary>
	/// Matches only on WINDOWS_PHONE_8, but reads language and version the same way as the Windows
	/// Store classes.
	/// </summary>
	public class WP8Player : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WINDOWS_PHONE_8) == galrerel.Platform.WINDOWS_PHONE_8;
		}
		
		public override String GetLanguage()
		{
			return  System.Globalization.CultureInfo.CurrentUICulture.Name;
		}
		
		public override String GetApplictionVersion()
		{
			return PlatformTools.GetApplicationVersion();
		}
	}

	public class WiiPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WII) == galrerel.Platform.WII;
		}
	}

	public class WindowsEditor : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.EDITOR) == galrerel.Platform.EDITOR;
		}
	}

	public class WindowsPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WINDOWS) == galrerel.Platform.WINDOWS;
		}
	}
	
	public class WindowsWebPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.WEB) == galrerel.Platform.WEB;
		}
	}

	public class XBOX360 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.XBOX_360) == galrerel.Platform.XBOX_360;
		}
	}

	public class XboxOne : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & galrerel.Platform.XBOX_ONE) == galrerel.Platform.XBOX_ONE;
		}
	}
}
