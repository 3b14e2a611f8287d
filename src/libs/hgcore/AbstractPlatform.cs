/*
 * Defines platform bit flags and group masks, and lazily creates one platform object chosen by
 * reflection from the running Unity platform. On first access, Instance builds the type name
 * "miberen." plus the name of Application.platform, resolves that name and instantiates the type.
 * If any step throws, it falls back to DummyPlatform. The result is cached in a static field, so
 * the lookup normally runs once.
 */
using System;
using UnityEngine;

namespace galrerel {
    public class Platform {
        /// <summary>
        /// Minus one has every bit set, so it matches any flag in a bitwise AND test, including
        /// bits not defined here.
        /// </summary>
        public const int ALL       = -1;
        /// <summary>
        /// Each platform takes its own bit, so several platforms can be OR-combined into one mask.
        /// </summary>
        public const int EDITOR    = 1 << 0;
        public const int ANDROID   = 1 << 1;
        public const int IOS       = 1 << 2;
        public const int WINDOWS_PHONE_8 = 1 << 3;
        public const int BLACKBERRY = 1 << 4;
        public const int TIZEN        = 1 << 5;
        public const int WINDOWS_RT = 1 << 6;
        public const int LINUX    = 1 << 7;
        public const int WINDOWS = 1 << 8;
        public const int MACOSX = 1 << 9;
        public const int XBOX_360 = 1 << 10;
        public const int XBOX_ONE = 1 << 11;
        public const int PS3 = 1 << 12;
        public const int PS4 = 1 << 13;
        public const int WII = 1 << 14;
        public const int FLASH = 1 << 15;
        public const int NACL = 1 << 16;
        public const int WEB = 1 << 17;
        public const int OSX_DASHBOARD = 1 << 18;
        public const int PSP2 = 1 << 19;
        public const int PSM = 1 << 20;
        public const int SAMSUNG_TV = 1 << 21;

        /// <summary>
        /// A platform belongs to a group when (group &amp; platform) != 0; EDITOR is in no group.
        /// </summary>
        public const int GROUP_MOBILE = ANDROID |
                                        IOS |
                                        WINDOWS_PHONE_8 |
                                        BLACKBERRY |
                                        TIZEN;
        public const int GROUP_CONSOLE = XBOX_360 |
                                         XBOX_ONE |
                                         PS3 |
                                         PS4 |
                                         WII;
        public const int GROUP_DESKTOP = WINDOWS_RT |
                                         LINUX |
                                         WINDOWS |
                                         MACOSX;
        public const int GROUP_BROWSER = FLASH | NACL | WEB;

        /// <summary>
        /// Stays null until Instance is first read.
        /// </summary>
        private static miberen.AbstractPlatform currentPlatform = null;
        public static miberen.AbstractPlatform Instance {
            get {
                if(currentPlatform == null) {
                    // For example, RuntimePlatform.Android gives the name "miberen.Android".
                    string typeString = "miberen." + 
                                        Application.platform.ToString();

                    try {
                        DebugTORDALOR.Log("Get Type: " + typeString);
                        // Type.GetType returns null when no type has that name; CreateInstance
                        // then throws ArgumentNullException, which lands in the catch.
                        Type platformType = Type.GetType (typeString);
                        DebugTORDALOR.Log("Create Instance: " + typeString);
                        // When the created type does not derive from AbstractPlatform, "as" yields
                        // null without throwing, so the field stays null and the next access tries
                        // again.
                        currentPlatform = Activator.CreateInstance(platformType) as miberen.AbstractPlatform;
                    } catch (Exception) {
                        DebugTORDALOR.Log("Could not instantiate class for platform: " + typeString);
                        currentPlatform = new miberen.DummyPlatform();
                    }
                }

                return currentPlatform;
            }
        }
    }
}
