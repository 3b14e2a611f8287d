/*
 * Static fields that hold level indices, sound and vibration flags, a level transition alpha and a
 * debug flag. Being static, they keep their values across scene loads for as long as the
 * application runs.
 */
using UnityEngine;
using System.Xml.Serialization;

public static class PersistentData
{
    #region LevelManagement

    public static int lastLoadedLevel = 0;
    public static int loadLevelAfterSlotMachine = 0;
    public static int loadedLevel = 0;
    #endregion

    #region Settings
    public static bool soundAllowed = true;
    public static bool vibrationEnabled = true;
    #endregion

    #region LevelTransition

    public static float levelTransitionBackgroundAlpha = -1;
    #endregion

    #region DEBUG_FLAGS
    public static bool useSerializedLevels = true;
    #endregion
}
