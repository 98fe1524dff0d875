/*
 * Three seconds after Start, this enables the assigned AI car controller and sets it to chase the
 * transform of the currently selected vehicle in GameManager's vehicle array.
 */
using UnityEngine;

public class AIChaseCar : MonoBehaviour
{

    public RCC_AICarController AiCarController;

    void Start()
    {
        Invoke("chaseCar", 3f);
    }

    private void chaseCar()
    {
        AiCarController.enabled = true;

        AiCarController._AIType = RCC_AICarController.AIType.ChasePlayer;

        AiCarController.targetChase =
            GameManager.instance.vehicleArray[PlayerPrefsManager.GetSelectedVehicle()].transform;


        CancelInvoke("chaseCar");
    }
}
