/*
 * Rates the device LOW, MIDDLE or HIGH by its longer screen side. The rating is worked out on the
 * first read of qualityLevel and then cached.
 */
using UnityEngine;

public class GameQuality
{
    private static QualityLevel _qualityLevel;

    private static bool isInit;

    private static void calcQualityLevel()
    {
        int width = Screen.width;
        int height = Screen.height;
        int longerSide = (width <= height) ? height : width;
        // Orientation does not matter: 1280x720 gives HIGH, 960x540 gives MIDDLE, 480x800 gives
        // 800 and MIDDLE, and 480x320 gives LOW.
        if (longerSide < 800)
        {
            GameQuality._qualityLevel = QualityLevel.LOW;
        }
        else if (longerSide < 1024)
        {
            GameQuality._qualityLevel = QualityLevel.MIDDLE;
        }
        else
        {
            GameQuality._qualityLevel = QualityLevel.HIGH;
        }
    }

    private static void init()
    {
        if (!GameQuality.isInit)
        {
            GameQuality.isInit = true;
            GameQuality.calcQualityLevel();
        }
    }

    public static QualityLevel qualityLevel
    {
        get
        {
            GameQuality.init();
            return GameQuality._qualityLevel;
        }
    }
}
