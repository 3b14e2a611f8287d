using System;
using UnityEngine;
using miberen;

namespace miberen
{
	public abstract class AbstractPlatform
	{
		public abstract bool MatchesPlatform(int platform);
	
		public virtual String GetApplictionVersion()
		{
			return "1.0.0";
		}
		
		public virtual String GetLanguage()
		{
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

	public class DummyPlatform : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return false;
		}
	}
	
	public class Android : AbstractPlatform
	{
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
			return mJavaClass.CallStatic<int>("getOSVersion"); 
		}
		
		public override bool HasVibration()
		{
			return mJavaClass.CallStatic<bool>("hasVibration"); 
		}
		
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 2) == 2;
		}
	}

	public class BB10Player : BlackBerryPlayer
	{
	}
	
	public class BlackBerryPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 16) == 16;
		}
	}

	public class FlashPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 32768) == 32768;
		}
	}
	
	public class IPhonePlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 4) == 4;
		}
	}
	
	public class LinuxPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 128) == 128;
		}
	}
	
	public class MetroPlayerARM : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 64) == 64;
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

	public class MetroPlayerX64 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 64) == 64;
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
			return (platform & 64) == 64;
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
			return (platform & 65536) == 65536;
		}
	}

	public class OSXDashboardPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 262144) == 262144;
		}
	}
	
	public class OSXEditor : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 1) == 1;
		}
	}
	
	public class OSXPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 512) == 512;
		}
	}
	
	public class OSXWebPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 131072) == 131072;
		}
	}

	public class PS3 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 4096) == 4096;
		}
	}

	public class PS4 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 8192) == 8192;
		}
	}
	
	public class PSMPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 1048576) == 1048576;
		}
	}
	
	public class PSP2 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 524288) == 524288;
		}
	}
	
	public class SamsungTVPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 2097152) == 2097152;
		}
	}

	public class TizenPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 32) == 32;
		}
	}
	
	public class WP8Player : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 8) == 8;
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
			return (platform & 16384) == 16384;
		}
	}

	public class WindowsEditor : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 1) == 1;
		}
	}

	public class WindowsPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 256) == 256;
		}
	}
	
	public class WindowsWebPlayer : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 131072) == 131072;
		}
	}

	public class XBOX360 : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 1024) == 1024;
		}
	}

	public class XboxOne : AbstractPlatform
	{
		public override bool MatchesPlatform(int platform)
		{
			return (platform & 2048) == 2048;
		}
	}
}
