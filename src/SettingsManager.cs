/*
 * Applies player-facing settings: steering modes and button sensitivity on the shared
 * RCC_Settings, sound and music flags stored through PlayerPrefsManager, and a graphics level that
 * drives Unity's quality level, material shaders and terrain detail together. Start records each
 * material's original shader in OldShaders so the higher graphics levels can restore it, so
 * ChangeGraphics relies on Start having run. ChangeGraphics steps the stored level down by one per
 * call and wraps from 0 back to 3.
 */
using System.Collections.Generic;
using UnityEngine;


public class SettingsManager : Singleton<SettingsManager>
{
    private RCC_Settings RCCSettingsInstance;

    public Material[] AllMats;

    private List<Shader> OldShaders = new List<Shader>();

    public Shader OptimizedShader;

    public Shader SemiOptimizedShader;

    public Terrain TheTerrain;

    /// <summary>
    /// Fetches RCC_Settings.Instance the first time it is read and reuses the cached reference
    /// afterwards.
    /// </summary>
    RCC_Settings RCCSettings
    {
        get
        {
            if (RCCSettingsInstance == null)
                RCCSettingsInstance = RCC_Settings.Instance;
            return RCCSettingsInstance;
        }
    }

    /// <summary>
    /// Maps a control index to three RCC flags: 0 all off, 1 accelerometer, 2 steering wheel, 3
    /// auto-accelerate, 4 accelerometer with auto-accelerate. Any other index leaves the flags
    /// unchanged.
    /// </summary>
    public void ChangeController(int index)
    {
        switch (index)
        {
            case 0:
                RCCSettings.useAccelerometerForSteering = false;
                RCCSettings.useSteeringWheelForSteering = false;
                RCCSettings.autoAccelerate = false;
                break;

            case 1:
                RCCSettings.useAccelerometerForSteering = true;
                RCCSettings.useSteeringWheelForSteering = false;
                RCCSettings.autoAccelerate = false;
                break;

            case 2:
                RCCSettings.useAccelerometerForSteering = false;
                RCCSettings.useSteeringWheelForSteering = true;
                RCCSettings.autoAccelerate = false;
                break;

            case 3:
                RCCSettings.useAccelerometerForSteering = false;
                RCCSettings.useSteeringWheelForSteering = false;
                RCCSettings.autoAccelerate = true;
                break;

            case 4:
                RCCSettings.useAccelerometerForSteering = true;
                RCCSettings.useSteeringWheelForSteering = false;
                RCCSettings.autoAccelerate = true;
                break;


        }
    }

    public void ChangeSensitivity()
    {
        // Sensitivity rises by 2 while below 7, then resets to 1; starting at 1 it goes 3, 5, 7,
        // then back to 1.
        if (RCC_Settings.instance.UIButtonSensitivity < 7)
        {
            RCC_Settings.instance.UIButtonSensitivity += 2;
        }

        else
        {
            RCC_Settings.instance.UIButtonSensitivity = 1;
        }

        Debug.Log(RCC_Settings.instance.UIButtonSensitivity + "is the sensitivity");

    }

    public void SetSensitivity(int _sensitivity)
    {
        // The value is written as given, with no range check.
        RCC_Settings.instance.UIButtonSensitivity = _sensitivity;
    }

    public void ChangeControls()
    {
        int index = PlayerPrefsManager.GetControlsIndex() + 1;

        // A stored 2 advances to 3, which wraps to 0, so from stored values 0 to 2 the cycle is 0,
        // 1, 2 and ChangeController's cases 3 and 4 are not reached.
        if (index > 2)
        {
            index = 0;
        }

        PlayerPrefsManager.SetControlsIndex(index);
        ChangeController(index);
    }

    public void ChangeGraphics()
    {
        // The stored level and Unity's level move together here. Stored 2 calls DecreaseLevel and
        // stores 1; stored 0 sets quality level 3 and stores 3.
        int toSet = PlayerPrefsManager.GetGraphics();

        // Down
        if (toSet > 0)
        {
            // DecreaseLevel lowers Unity's current quality level by one, independently of the
            // stored value.
            QualitySettings.DecreaseLevel();
            toSet--;
            // Fog is switched off on every step down and only turned back on when wrapping to
            // level 3.
            RenderSettings.fog = false;
        }
        else
        {
            QualitySettings.SetQualityLevel(3);
            toSet = 3;
            RenderSettings.fog = true;
        }
        PlayerPrefsManager.SetGraphics(toSet);

        // Both helpers read Unity's resulting quality level rather than toSet, so they must run
        // after the level change above.
        OptimizeShaders();
        OptimizeTerrain();

        CameraManager.Instance.ChangeCameraViewAmount();
    }

    /// <summary>
    /// Because i use a lot of standard shaders in my game
    /// I need to replace them with the optimized shader for better
    /// performance
    /// 
    /// </summary>
    private void OptimizeShaders()
    {
        // Levels 0 and 1 give every material the optimized or semi-optimized shader. Levels 2 and
        // 3 restore the shader recorded in Start, matched by index, so OldShaders must hold one
        // entry per material in AllMats order. Other levels leave shaders unchanged.
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                for (int i = 0; i < AllMats.Length; i++)
                {
                    AllMats[i].shader = OptimizedShader;
                }
                break;

            case 1:
                for (int i = 0; i < AllMats.Length; i++)
                {
                    AllMats[i].shader = SemiOptimizedShader;
                }
                break;
            case 2:
                for (int i = 0; i < AllMats.Length; i++)
                {
                    AllMats[i].shader = OldShaders[i];
                }
                break;
            case 3:
                for (int i = 0; i < AllMats.Length; i++)
                {
                    AllMats[i].shader = OldShaders[i];
                }
                break;
        }
    }

    private void OptimizeTerrain()
    {
        // Higher heightmapPixelError lets the terrain use coarser geometry. Level 0 hides trees
        // and foliage and sets no tree distances, so those keep their previous values.
        switch (QualitySettings.GetQualityLevel())
        {
            case 0:
                TheTerrain.drawTreesAndFoliage = false;
                TheTerrain.basemapDistance = 0;
                TheTerrain.heightmapPixelError = 200;
                break;

            case 1:
                TheTerrain.drawTreesAndFoliage = true;
                TheTerrain.basemapDistance = 50;
                TheTerrain.heightmapPixelError = 150;
                TheTerrain.treeBillboardDistance = 20;
                TheTerrain.treeDistance = 50;
                break;
            case 2:
                TheTerrain.drawTreesAndFoliage = true;
                TheTerrain.basemapDistance = 150;
                TheTerrain.heightmapPixelError = 100;
                TheTerrain.treeBillboardDistance = 20;
                TheTerrain.treeDistance = 80;
                break;
            case 3:
                TheTerrain.drawTreesAndFoliage = true;
                TheTerrain.basemapDistance = 200;
                TheTerrain.heightmapPixelError = 20;
                TheTerrain.treeBillboardDistance = 50;
                TheTerrain.treeDistance = 150;
                break;
        }
    }

    /// <summary>
    /// Flips the stored sound flag and applies it at once, with SoundManager muting or restoring
    /// AudioListener volume.
    /// </summary>
    public void ToggleSound()
    {
        if (PlayerPrefsManager.IsSoundOn())
        {
            PlayerPrefsManager.ToggleSound(false);
            SoundManager.instance.ToggleSoundSettings(false);

        }
        else if (!PlayerPrefsManager.IsSoundOn())
        {
            PlayerPrefsManager.ToggleSound(true);
            SoundManager.instance.ToggleSoundSettings(true);
        }
    }

    /// <summary>
    /// Only the stored music flag changes here; this method does not start or stop music playback.
    /// </summary>
    public void ToggleMusic()
    {
        if (PlayerPrefsManager.IsMusicOn())
        {
            PlayerPrefsManager.ToggleMusic(false);
        }
        else if (!PlayerPrefsManager.IsMusicOn())
        {
            PlayerPrefsManager.ToggleMusic(true);
        }
    }

    void Start()
    {
        // Captures each material's current shader in AllMats order for OptimizeShaders to restore
        // by index.
        foreach (Material m in AllMats)
        {
            OldShaders.Add(m.shader);
        }
    }
}
