using UnityEngine;
using DG.Tweening;
using PathologicalGames;

public class CarDashboardObjects : MonoBehaviour
{
    public GameObject LeftIndicatorImage;
    public GameObject RightIndicatorImage;
    public GameObject WindShieldImage;
    public GameObject KMHNeedle;
    public GameObject RPMNeedle;

    private RCC_CarControllerV3 carController;

    /// <summary>
    /// On plays the indicator tween; off rewinds it to its first frame.
    /// </summary>
    public void LeftIndicator(bool on)
    {
        if (on)
        {
            LeftIndicatorImage.GetComponent<DOTweenAnimation>().DOPlay();
        }
        else
        {
            LeftIndicatorImage.GetComponent<DOTweenAnimation>().DORewind();
        }
    }

    public void RightIndicator(bool on)
    {
        if (on)
        {
            RightIndicatorImage.GetComponent<DOTweenAnimation>().DOPlay();
        }
        else
        {
            RightIndicatorImage.GetComponent<DOTweenAnimation>().DORewind();
        }
    }

    public void DoubleIndicator(bool on)
    {
        RightIndicator(on);
        LeftIndicator(on);
    }

    //This is just for a visual indicator of the wipers being on or not
    public void WindshieldWiper()
    { 
    
    }

    //This is just for a visual indicator of the cruise being on or not
    public void CruiseControl()
    { 
    }

    //This is just for a visual indicator of the sports mode being on or not
    public void SportsMode()
    { 
    }

    /// <summary>
    /// The first call only caches the controller and does not rotate the needle. Later calls set
    /// the z angle to minus RPM/50, so 5000 RPM gives -100 degrees.
    /// </summary>
    public void RPMNeedleRotation()
    {
        if (!carController)
        {
            carController = GetComponent<RCC_CarControllerV3>();
        }
        else
        {
            // x and y keep their current values, so only the needle's z angle changes.
            RPMNeedle.transform.rotation = Quaternion.Euler(RPMNeedle.transform.eulerAngles.x, RPMNeedle.transform.eulerAngles.y, -carController.engineRPM / 50);
        }
    }

    /// <summary>
    /// Caches the controller the same way as RPMNeedleRotation. The angle is minus the speed, so a
    /// speed of 120 gives -120 degrees.
    /// </summary>
    public void KMHNeedleRotation()
    {
        if (!carController)
        {
            carController = GetComponent<RCC_CarControllerV3>();
        }
        else
        {
            KMHNeedle.transform.rotation = Quaternion.Euler(KMHNeedle.transform.eulerAngles.x, KMHNeedle.transform.eulerAngles.y, -carController.speed);
        }
    }
}
