/*
 * Reads and writes saved game state as PlayerPrefs keys: one fixed key per setting, plus one key
 * per item for indexed flags and star counts, formed by appending the index to a prefix. Per-item
 * counts and the star sum walk indices 0 to the stored total minus one, so the matching SetTotal
 * call must have been made before they return anything but 0. Every getter reads PlayerPrefs
 * directly; nothing is cached here.
 */
using UnityEngine;

/// <summary>
/// Saved progress and settings, kept in PlayerPrefs. Flags are ints 1/0; a missing key reads 0
/// unless said otherwise.
/// </summary>
public static class PlayerPrefsManager
{
    /// <summary>
    /// Keys ending in an underscore are prefixes that take the item index, so mission 3's
    /// completion flag lives under Mission_Completed_3.
    /// </summary>
    const string CashKey = "Cash";
    const string SelectedVehicleKey = "Selected_Vehicle";
    const string DistanceKey = "Distance_Travelled";
    const string TotalMissionsKey = "Total_Missions";
    const string MissionCompletedKey = "Mission_Completed_";
    const string StarsKey = "Stars_Level_";
    const string TotalVehiclesKey = "Total_Vehicles";
    const string VehicleUnlockedKey = "Vehicle_Unlocked_";
    const string TotalTreasureKey = "Total_Treasure";
    const string TreasureHitKey = "Treasure_Hit_";
    const string TotalSPTreasureKey = "Total_SPTreasure";
    const string SPTreasureHitKey = "SPTreasure_Hit_";
    const string SoundKey = "Sound_On";
    const string MusicKey = "Music_On";
    const string ControlsKey = "Controls_Index";
    const string SensitivityKey = "Sensitivity";
    const string GraphicsKey = "Graphics";
    const string LanguageKey = "Language";
    const string FuelRemovedKey = "Fuel_Removed";
    const string DamageRemovedKey = "Damage_Removed";

    // Cash
    public static int GetCash()
    {
        return PlayerPrefs.GetInt(CashKey);
    }

    public static void ChangeCash(int amount)
    {
        // Reads and then writes the sum, so amount is a change and not a new balance: 1000
        // followed by ChangeCash(-250) leaves 750. No lower bound is applied.
        PlayerPrefs.SetInt(CashKey, GetCash() + amount);
    }

    // Selected car
    public static void SelectVehicle(int index)
    {
        PlayerPrefs.SetInt(SelectedVehicleKey, index);
    }

    public static int GetSelectedVehicle()
    {
        return PlayerPrefs.GetInt(SelectedVehicleKey);
    }

    // Distance
    public static float GetDistanceTravelled()
    {
        return PlayerPrefs.GetFloat(DistanceKey);
    }

    public static void ChangeDistanceTravelled(float total)
    {
        // The given value replaces the stored one rather than being added, so callers must pass
        // the new running total.
        PlayerPrefs.SetFloat(DistanceKey, total);
    }

    // Missions
    public static void SetTotalMissions(int total)
    {
        PlayerPrefs.SetInt(TotalMissionsKey, total);
    }

    public static int GetTotalMissions()
    {
        return PlayerPrefs.GetInt(TotalMissionsKey);
    }

    public static void MissionComplete(int index)
    {
        // Only 1 is ever written here; nothing in this class clears the flag.
        PlayerPrefs.SetInt(MissionCompletedKey + index, 1);
    }

    public static bool IsMissionCompleted(int index)
    {
        // Any stored value other than 1 reads as not completed.
        return PlayerPrefs.GetInt(MissionCompletedKey + index) == 1;
    }

    public static int GetCompletedMissionCount()
    {
        return CountFlags(MissionCompletedKey, GetTotalMissions());
    }

    public static void AwardStarsForLevel(int index, int stars)
    {
        // Overwrites the stored count, so replaying a level with fewer stars lowers it.
        PlayerPrefs.SetInt(StarsKey + index, stars);
    }

    public static int GetStarsForLevel(int index)
    {
        return PlayerPrefs.GetInt(StarsKey + index);
    }

    public static int GetStars()
    {
        // Sums levels 0 to total minus one: with 3, 2 and 0 stars saved and a total of 3 this
        // returns 5. Levels at or past the stored total are ignored.
        int stars = 0;
        for (int i = 0; i < GetTotalMissions(); i++)
        {
            stars += GetStarsForLevel(i);
        }
        return stars;
    }

    // Cars
    public static void SetTotalVehicles(int total)
    {
        PlayerPrefs.SetInt(TotalVehiclesKey, total);
    }

    public static int GetTotalVehicles()
    {
        return PlayerPrefs.GetInt(TotalVehiclesKey);
    }

    public static void UnlockVehicle(int index)
    {
        PlayerPrefs.SetInt(VehicleUnlockedKey + index, 1);
    }

    public static bool IsVehicleUnlocked(int index)
    {
        return PlayerPrefs.GetInt(VehicleUnlockedKey + index) == 1;
    }

    public static void UnlockAllVehicles()
    {
        // Unlocks indices 0 to total minus one; if SetTotalVehicles was never called, the loop
        // does not run.
        for (int i = 0; i < GetTotalVehicles(); i++)
        {
            UnlockVehicle(i);
        }
    }

    public static int GetUnlockedVehiclesCount()
    {
        return CountFlags(VehicleUnlockedKey, GetTotalVehicles());
    }

    // Treasure
    public static void SetTotalTreasure(int total)
    {
        PlayerPrefs.SetInt(TotalTreasureKey, total);
    }

    public static int GetTotalTreasure()
    {
        return PlayerPrefs.GetInt(TotalTreasureKey);
    }

    public static void SetTreasureBeenHit(int index)
    {
        PlayerPrefs.SetInt(TreasureHitKey + index, 1);
    }

    public static bool GetTreasureBeenHit(int index)
    {
        return PlayerPrefs.GetInt(TreasureHitKey + index) == 1;
    }

    public static int GetHitTreasureCount()
    {
        return CountFlags(TreasureHitKey, GetTotalTreasure());
    }

    // Special treasure
    public static void SetTotalSPTreasure(int total)
    {
        PlayerPrefs.SetInt(TotalSPTreasureKey, total);
    }

    public static int GetTotalSPTreasure()
    {
        return PlayerPrefs.GetInt(TotalSPTreasureKey);
    }

    public static void SetSpecialTreasureBeenHit(int index)
    {
        PlayerPrefs.SetInt(SPTreasureHitKey + index, 1);
    }

    public static bool GetSpecialTreasureBeenHit(int index)
    {
        return PlayerPrefs.GetInt(SPTreasureHitKey + index) == 1;
    }

    public static int GetHitSPTreasureCount()
    {
        return CountFlags(SPTreasureHitKey, GetTotalSPTreasure());
    }

    // Settings; sound and music read as on until saved off.
    public static void ToggleSound(bool on)
    {
        PlayerPrefs.SetInt(SoundKey, on ? 1 : 0);
    }

    public static bool IsSoundOn()
    {
        // The default of 1 makes a fresh install read sound as on.
        return PlayerPrefs.GetInt(SoundKey, 1) == 1;
    }

    public static void ToggleMusic(bool on)
    {
        PlayerPrefs.SetInt(MusicKey, on ? 1 : 0);
    }

    public static bool IsMusicOn()
    {
        return PlayerPrefs.GetInt(MusicKey, 1) == 1;
    }

    public static void SetControlsIndex(int index)
    {
        PlayerPrefs.SetInt(ControlsKey, index);
    }

    public static int GetControlsIndex()
    {
        // A missing key reads as index 0.
        return PlayerPrefs.GetInt(ControlsKey);
    }

    public static void setSensitivity(int sensitivity)
    {
        PlayerPrefs.SetInt(SensitivityKey, sensitivity);
    }

    // The graphics label in the scene reads this same key.
    public static int GetGraphics()
    {
        return PlayerPrefs.GetInt(GraphicsKey);
    }

    public static void SetGraphics(int level)
    {
        PlayerPrefs.SetInt(GraphicsKey, level);
    }

    public static int GetCurrentLanguage()
    {
        return PlayerPrefs.GetInt(LanguageKey);
    }

    // Store
    public static void SetFuelRemovedStatus(bool removed)
    {
        // Stored as 1 or 0 like the other flags; the getter compares against 1.
        PlayerPrefs.SetInt(FuelRemovedKey, removed ? 1 : 0);
    }

    public static bool GetFuelRemovedStatus()
    {
        return PlayerPrefs.GetInt(FuelRemovedKey) == 1;
    }

    public static void SetDamageRemovedStatus(bool removed)
    {
        PlayerPrefs.SetInt(DamageRemovedKey, removed ? 1 : 0);
    }

    // How many of the flags key + 0 .. key + (total - 1) are set.
    static int CountFlags(string key, int total)
    {
        // A total of 0 or less returns 0 without reading any key, and flags at indices at or past
        // the total are not counted: a total of 3 with keys 0 and 2 set gives 2.
        int count = 0;
        for (int i = 0; i < total; i++)
        {
            if (PlayerPrefs.GetInt(key + i) == 1)
                count++;
        }
        return count;
    }
}
