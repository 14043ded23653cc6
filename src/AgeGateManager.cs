using Disney.MobileNetwork;

/// <summary>
/// Tells from the age saved in the player prefs whether the player is old enough for age-restricted
/// features; no saved age counts as under age.
/// </summary>
public class AgeGateManager
{
    public const string PREFS_USER_AGE_KEY = "USER_AGE";
    private const int   MINIMUM_AGE = 13;

    public int GetUsersAge()
    {
        return EncryptedPlayerPrefs.GetInt(PREFS_USER_AGE_KEY, 0);
    }

    public bool IsOfAge
    {
        get { return GetUsersAge() >= MINIMUM_AGE; }
    }

    public static bool IsOldEnough
    {
        get { return new AgeGateManager().IsOfAge; }
    }
}
