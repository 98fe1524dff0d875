/*
 * Routes the car's collisions to gameplay responses based on the current game state. DamageManager
 * gives penalty feedback for objects tagged Enemy and, during a mission, tells the current
 * mission's Mission component. ObjectHitManager changes stored cash or adds bomb damage in free
 * roam, and passes every hit to the mission during a mission. damageCount is the state shared
 * between hit handling and RepairCar, which sets it back to zero.
 */
using UnityEngine;
using System;

public class ImpactHitsManager : Singleton<ImpactHitsManager> {
    
    public int damageCount;
    private VehicleSpecs _specs;
    
    void Start () {
        // Getting the Specs Of the Current Car
        _specs = GameManager.instance.VehicleSpecsInstance;
    }
    public void DamageManager (GameObject _go) {
        
        if(_specs == null){
            _specs = GameManager.instance.VehicleSpecsInstance;
        }
        // Only the Enemy tag gives feedback; any other tag goes straight to the state check, which
        // runs either way.
        switch(_go.tag){
            case "Enemy":
            // Setting the Penalty

                Singleton<FeedbackManager>.Instance.FeedbackSystem(FeedbackManager.FeedbackType.Penalty, " Hit the Enemy");
                break;
        }
     
        // Condition for Game State
        switch(GameManager.instance.CurrentState){
            case GameManager.GameState.MissionState :
                // The mission is looked up by index on every call, so currentMission must be a
                // valid index into missionArray while in MissionState.
                GameManager.instance.missionArray[GameManager.instance.currentMission].GetComponent<Mission>().DamageController();
                break;
        } 
        
    }
    // This method will call according to the hit recieved
    public void ObjectHitManager (ObjectHitController.ObjectHitType _hitType, int _value) {
        
        // Hit Detected
        Debug.Log("Hit Detected");
        
        switch(GameManager.instance.CurrentState){
            case GameManager.GameState.FreeRoamState:
                Debug.Log("Hit Type was "+_hitType.ToString()+" What should I do");
                switch(_hitType){
                    case ObjectHitController.ObjectHitType.Enemy:
                        break;
                    case ObjectHitController.ObjectHitType.Cash:
                        PlayerPrefsManager.ChangeCash(_value);
                        break;
                    case ObjectHitController.ObjectHitType.Bomb:
                        // Bomb damage only grows here; at the car's threshold the damage state repairs it.
                        damageCount = damageCount + _value;
                        // Example: with a threshold of 100, a hit of 60 and then one of 40 reaches
                        // 100 and changes the state; later hits keep adding until RepairCar clears
                        // the count.
                        if (damageCount >= GameManager.instance.VehicleSpecsInstance.damageThreshold)
                            GameManager.instance.ChangeGameState(GameManager.GameState.DamageState);
                        break;
                    case ObjectHitController.ObjectHitType.Traffic:
                        // Traffic hits cost cash because the value is negated, so a value of 50
                        // takes 50 away.
                        PlayerPrefsManager.ChangeCash(-_value);
                        break;
                    case ObjectHitController.ObjectHitType.Treasure:
                        PlayerPrefsManager.ChangeCash(_value);
                        break;  
                    default : 
                        break;
                    
                }
                break;
            // Test drives ignore all hits, so cash and damage stay unchanged.
            case GameManager.GameState.TestDriveState:
                break;
            case GameManager.GameState.MissionState:
                // In a mission every hit type, cash included, is reported as an enemy hit and _value
                // is ignored.
                GameManager.instance.missionArray[GameManager.instance.currentMission].GetComponent<Mission>().EnemyHitsController();
                break;
            default:
                break;
   
        }
    }
    public void RepairCar () {
        damageCount = 0;
    }
}
