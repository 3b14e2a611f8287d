/*
 * Returns the version of the assembly that holds PlatformTools as three parts, major.minor.build.
 */
using System;

namespace miberen
{
	public static class PlatformTools
	{
		public static String GetApplicationVersion()
		{
			return typeof(PlatformTools).Assembly.GetName().Version.ToString(3);
		}
	}
}
