// Stand-in for the car physics package (RCC_*), written for this project from how src/ calls it.
// No physics: the host sets speed; the rest keeps what the game sets.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public float speed, engineRPM, gasInput;
    public bool repairNow, engineRunning;
    public void StartEngine() { engineRunning = true; }
}

public class RCC_AICarController : MonoBehaviour
{
    public enum AIType { FollowWaypoints, ChasePlayer }
    public AIType _AIType;
    public Transform targetChase;
    public RCC_AIWaypointsContainer waypointsContainer;
}

public class RCC_AIWaypointsContainer : MonoBehaviour { }

public class RCC_Camera : MonoBehaviour
{
    public enum CameraMode { TPS, CINEMATIC }
    public CameraMode cameraMode;
    public GameObject playerCar;
    public void ChangeCamera(CameraMode mode) { cameraMode = mode; }
    public void SetPlayerCar(GameObject car) { playerCar = car; }
}

// One settings object for the whole program, reached as both Instance and instance.
// A test may start afresh with `RCC_Settings.instance = new RCC_Settings();`.
public class RCC_Settings
{
    public static RCC_Settings instance = new RCC_Settings();
    public static RCC_Settings Instance { get { return instance; } }
    public bool useAccelerometerForSteering, useSteeringWheelForSteering, autoAccelerate;
    public float UIButtonSensitivity = 1f;
}
