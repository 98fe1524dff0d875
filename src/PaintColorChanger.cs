/*
 * Hooks its Button's click to repaint the currently selected vehicle. Vehicles flagged
 * HasPaintOverride cycle to their next texture through PaintOverride; the others get
 * ColorHSV.GetRandomColor with a random first argument from 0 to 360.
 */
using UnityEngine;
using UnityEngine.UI;


public class PaintColorChanger : MonoBehaviour
{
    public Button yourButton;
    private VehicleSpecs CurrentVehicle;

    void Start()
    {
        yourButton = GetComponent<Button>();
        yourButton.onClick.AddListener(PaintChanger);
    }
    public void PaintChanger()
    {
        // The vehicle is looked up again on every click, so a change of selection between clicks
        // is picked up.
        CurrentVehicle = GameManager.instance.vehicleArray[PlayerPrefsManager.GetSelectedVehicle()].GetComponent<VehicleSpecs>();


        if (CurrentVehicle.HasPaintOverride)
        {
            Debug.Log("Works Fine Here");
            CurrentVehicle.gameObject.GetComponent<PaintOverride>().ChangePaintTexture();
        }
        else
        {
            var color = ColorHSV.GetRandomColor(Random.Range(0.0f, 360f), 1.0f, 0.5f);
            CurrentVehicle.ChangePaintColor(color);
        }
    }
}
