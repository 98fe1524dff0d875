using UnityEngine;
using DG.Tweening;

/// <summary>
/// Just A class Made up quickly for testing the methods in other scripts
/// ImageFill
/// </summary>

public class TestingNewScripts : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {
        // Calls CountDownImages with 2 on start; ImageFill.instance must exist before this Start
        // runs.
        ImageFill.instance.CountDownImages(2);
    }

    // Update is called once per frame
    void Update()
    {

    }
}
