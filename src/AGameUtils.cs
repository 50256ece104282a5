using UnityEngine;

public static class AGameUtils
{
    /// <summary>Opens the game's page in the store, where the player can rate it.</summary>
    public static void rateUsLink()
    {
        Application.OpenURL("market://details?id=" + Application.bundleIdentifier);
    }
}
