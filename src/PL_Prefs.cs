/*
 * Static typed accessors for saved player data; each property reads and writes one
 * ExtendedPlayerPrefs key named by a constant. Getters return 0 or false when a key is absent.
 * Setters do not flush, so callers such as RandomizeShop set several values and then call Flush.
 */
using QUADETRA.QUADETRAExtendedPlayerPrefs;
using UnityEngine;

public static class PL_Prefs
{
    /// <summary>
    /// These key strings are repeated as literals in PL_PrefsBackup, so a rename must be made in
    /// both places or backups will miss the value.
    /// </summary>
    public const string CHERRY_EATEN_COUNT = "CherryCount";
    public const string BLUE_JELLY_EATEN_COUNT = "JellyCount";
    public const string FURR_BALL_EATEN_COUNT = "FurrBallCount";
    public const string ORB_EATEN_COUNT = "OrbCount";
    public const string WINGMAN_AWAKE = "WingmanAwake";
    public const string ACTIVE_SHOP = "MyActiveShop";
    public const string IS_STORE_SELECTED = "StoreSelected";
    /// <summary>
    /// RandomizeShop reads the two CP keys: a testing value of 1 makes it copy CPActiveShop into
    /// ActiveShop.
    /// </summary>
    public const string CP_IS_COCKPIT_ABTESTING = "igp_store_number_from_cp";
    public const string CP_ACTIVE_SHOP = "igp_store_number";
    public const string UNLOCK_ALL = "unlockall";
	/// <summary>
	/// No property here uses this key, but PL_PrefsBackup backs it up under the same literal.
	/// </summary>
	public const string DIAMONDS = "Diamond";
	public static void Flush()
    {
        ExtendedPlayerPrefs.Flush();
    }

    public static int CPActiveShop
    {
        get { return ExtendedPlayerPrefs.GetInt(CP_ACTIVE_SHOP, 0); }
        set { ExtendedPlayerPrefs.SetInt(CP_ACTIVE_SHOP, value); }
    }

    public static bool UnlockAll
    {
        get { return ExtendedPlayerPrefs.GetBool(UNLOCK_ALL, false); }
        set { ExtendedPlayerPrefs.SetBool(UNLOCK_ALL, value); }
    }
    public static int CPIsCockpitABTesting
    {
        get { return ExtendedPlayerPrefs.GetInt(CP_IS_COCKPIT_ABTESTING, 0); }
        set { ExtendedPlayerPrefs.SetInt(CP_IS_COCKPIT_ABTESTING, value); }
    }

    /// <summary>
    /// Holds 0 when unset; RandomizeShop stores 1 or 2.
    /// </summary>
    public static int ActiveShop
    {
        get { return ExtendedPlayerPrefs.GetInt(ACTIVE_SHOP, 0); }
        set { ExtendedPlayerPrefs.SetInt(ACTIVE_SHOP, value); }
    }

    /// <summary>
    /// Set when the shop is first chosen at random, so later launches keep that shop.
    /// </summary>
    public static bool IsStoreSelected
    {
        get { return ExtendedPlayerPrefs.GetBool(IS_STORE_SELECTED, false); }
        set { ExtendedPlayerPrefs.SetBool(IS_STORE_SELECTED, value); }
    }
    
    public static int CherriesEaten
    {
        get { return ExtendedPlayerPrefs.GetInt(CHERRY_EATEN_COUNT, 0); }
        set { ExtendedPlayerPrefs.SetInt(CHERRY_EATEN_COUNT, value); }
    }

    public static int EnemyBlueJellyEaten
    {
        get { return ExtendedPlayerPrefs.GetInt(BLUE_JELLY_EATEN_COUNT, 0); }
        set { ExtendedPlayerPrefs.SetInt(BLUE_JELLY_EATEN_COUNT, value); }
    }

    public static int FurrBallsEaten
    {
        get { return ExtendedPlayerPrefs.GetInt(FURR_BALL_EATEN_COUNT, 0); }
        set { ExtendedPlayerPrefs.SetInt(FURR_BALL_EATEN_COUNT, value); }
    }

    public static int OrbsEaten
    {
        get { return ExtendedPlayerPrefs.GetInt(ORB_EATEN_COUNT, 0); }
        set { ExtendedPlayerPrefs.SetInt(ORB_EATEN_COUNT, value); }
    }

    public static bool IsWingmanAwake
    {
        get { return ExtendedPlayerPrefs.GetBool(WINGMAN_AWAKE, false); }
        set { ExtendedPlayerPrefs.SetBool(WINGMAN_AWAKE, value); }
    }

}
