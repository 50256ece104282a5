/// <summary>
/// What the menus and the level share: the chosen mode and level, the coins, and the state of the
/// running flight.
/// </summary>
public static class GameConstants
{
    public static int levelNo;

    // One mission table per level in AirCraftHandler.
    public static int totalLevels = 12;

    public static int totalCoins;

    public static GameMode CurrentGameMode;

    public static bool isGameOver;

    public static bool isCrashed;

    public static bool isAdsEnabled;

    /// <summary>Clears the flight's state; the level and the coins stay.</summary>
    public static void Reset()
    {
        isGameOver = false;
        isCrashed = false;
    }
}
