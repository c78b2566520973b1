using UnityEngine;

/// <summary>
/// Values shared by the menus and the driving level; static, so they live across scene loads.
/// </summary>
public class Constants
{
    public static bool isParkingComplete;
    public static bool isGameOver;
    public static bool isGamePause;

    public static float steeringInput;
    public static float reverseInput;
    public static float brakeInput;
    public static int gearInput = 1;
    public static float accelInput;

    public static int GamePlayTime;
    public static float startingFuel;
    public static bool fuelWarning;
    public static int BulletsLeft;

    public static int TotalCheckPoints;
    public static int selectedLevel;
    public static int scenetoload;

    /// <summary>
    /// Why the last round failed: 0 time out, 1 accident.
    /// </summary>
    public static int gameOverReason;
    public static int[] starsPerLevel = new int[20];

    public static Sprite MenuAdsSprite;
    public static Sprite SubmenuSprite;
    public static Sprite QuitAdsSprite;
    public static string CrossPromotionGameUrl;
}
