/*
 * Holds one car's 0-1 tuning ratings, price, fuel and damage figures, and drives it through the
 * RCC_CarControllerV3 and Rigidbody on the same object. InitiateVehicleForPlay(true) re-reads
 * both, starts the engine a second later, derives damageThreshold, starts a once-per-second
 * sampler and releases the Rigidbody; false stops the sampler. Each sample adds to the saved
 * distance and, outside missions unless the fuel-removed status is set, burns fuel. Collisions are
 * reported to DriftManager and ImpactHitsManager.
 */
using UnityEngine;

public class VehicleSpecs : MonoBehaviour {

    [Range(0,1)]
    public float topSpeed; //the maximum Distance the car can travel per second, to be measured
    [Range(0, 1)]
    public float acceleration; // time taken to Reach maximum speed, to be measured
    [Range(0, 1)]
    public float handling; // how well can it takes a turn at high speed, to be measured
    [Range(0, 1)]
    public float brakes; // how well does it Brake, to be measured
    [HideInInspector]
    public int damageThreshold;  // The Damage level at which the vehicle is inoperable, Damage to be inflicted from 0 to 1
    [HideInInspector]
    public int damageReducerCount; // Number of treasure that has been collected to lower the damage.
    public static bool ISBEINGCALLED;
    [HideInInspector]
    public RCC_CarControllerV3 vehicleController;
    public string carName = "Not Named";
    [Range(0,1)]
    public float mileage = .5f;
    [Range(0,1)]
    public float toughness = .5f;
    public int carPrice = 100; // car price to be shown when being bought.
    public float fuelFullAmount = 1; // as measured by the amount allowed in the tank 
    public float currentFuelAmount = .5f;
    float samplingTime = 1f;
    Rigidbody m_rigidbody;

    public Material materials;
    public bool HasPaintOverride;
    float rotationAngle;

	// Use this for initialization
	void Start () {
        vehicleController = gameObject.GetComponent<RCC_CarControllerV3>();
        m_rigidbody = gameObject.GetComponent<Rigidbody>();
	}

    void StartEngine()
    {
        vehicleController.StartEngine();
        Debug.Log("Just got Called Shold Start Engine" + vehicleController.gameObject.ToString());
        // Cancels any StartEngine still pending, so two calls within a second start the engine
        // only once.
        CancelInvoke("StartEngine");
    }

    public void InitiateVehicleForPlay(bool on)
    {
        if (on)
        {
            // Re-runs Start so the controller and Rigidbody are fetched even if this is called
            // before Unity has run Start.
            Start();

     
            Invoke("StartEngine",1f);
            
            // The cast truncates toughness×10, so 0.5 gives 5 and 0.99 gives 9; only a toughness
            // of 1 reaches 10.
            damageThreshold = (int)(toughness * 10);

            // The guard stops a repeated call from adding a second sampler, which would double the
            // distance and fuel counted per second.
            if(!IsInvoking("timeDistCalc")){
            InvokeRepeating("timeDistCalc", 0f, samplingTime);
            }else{
                Debug.Log("Is already Invoking on " + gameObject.name );
            }
            GetComponent<Rigidbody>().isKinematic = false;
            print("tu kb chalta hai ");
        }
        else
        {
            CancelInvoke("timeDistCalc");
              vehicleController = GetComponent<RCC_CarControllerV3>();
        
        }

        
    }
	void timeDistCalc() {
        if (!gameObject.activeInHierarchy) return;
        // Adds |speed| × samplingTime / 3600 per sample, so speed 72 over one second adds 0.02;
        // reversing also counts.
        PlayerPrefsManager.ChangeDistanceTravelled(PlayerPrefsManager.GetDistanceTravelled() + (Mathf.Abs(vehicleController.speed) * (samplingTime / 3600f)));
        if (GameManager.instance.CurrentState != GameManager.GameState.MissionState && !PlayerPrefsManager.GetFuelRemovedStatus())
            fuelCalculations();


	}
	void OnCollisionEnter(Collision collision)
    {
        DriftManager.Instance.DriftFailed(); 
        ImpactHitsManager.Instance.DamageManager(collision.gameObject);
    }
    void fuelCalculations()
    {
            // Burns speed / (mileage × 3600) per sample. At speed 72 and mileage 0.5 that is 0.04,
            // so a tank of 1 lasts 25 one-second samples.
            currentFuelAmount -= vehicleController.speed / (mileage * 3600);
        GameManager.instance.fuelAmountNeedle.fillAmount = currentFuelAmount/fuelFullAmount;
        // Outside free roam an empty tank only moves the needle; the switch to refuelling waits
        // for free roam.
        if (currentFuelAmount <= 0 && GameManager.instance.CurrentState == GameManager.GameState.FreeRoamState)
        {
           GameManager.instance.ChangeGameState(GameManager.GameState.RefuelState);
        }
    }

    public void HalfFillFuel()
    {
        currentFuelAmount = fuelFullAmount/2;
    }
    public void FillTank()
    {
        currentFuelAmount = fuelFullAmount;
    }

    public void ZeroVelocity() {
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
        m_rigidbody.isKinematic = true;
        vehicleController.gasInput = 0;
        vehicleController.speed = 0;
    }
    public void ReadyCarForMotion() {  m_rigidbody.isKinematic = false; }

  public  void RepairCar()
    {
        ImpactHitsManager.Instance.RepairCar();
        vehicleController.repairNow = true;
    }


    public float GetSpeed()
    {
        return vehicleController.speed ;
    }
 
    public void ResetCarAt(Transform _position)
    {
        ZeroVelocity();
        transform.rotation = _position.rotation;
        transform.position = _position.position;
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
        ReadyCarForMotion();
    }
    public void ResetVehicleFreeRoam()
    {
        Vector3 carRotation = transform.localEulerAngles;
        // Keeps only the yaw and lifts the body 1.6 units, which sets a tilted or flipped car
        // upright above its spot.
        m_rigidbody.MoveRotation(Quaternion.Euler(0, carRotation.y, 0));
        m_rigidbody.MovePosition(m_rigidbody.position + Vector3.up * 1.6f); 
        m_rigidbody.velocity = Vector3.zero;
        m_rigidbody.angularVelocity = Vector3.zero;
    }
    public void ChangePaintColor(Color _Diffcolor)
    {
        float _h, _s, _v;
        Color.RGBToHSV(_Diffcolor, out _h, out _s, out _v);
        // The inner colour's hue is lowered by 0.12, so hue 0.33 becomes 0.21, while _ColOut keeps
        // the given colour.
        Color _HdrCol = Color.HSVToRGB((_h - 0.12f), _s, _v);
        materials.SetColor("_ColIn", _HdrCol);
        materials.SetColor("_ColOut", _Diffcolor);
    }

    
}
