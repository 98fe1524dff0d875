using UnityEngine;

/// <summary>
/// Both Unity callbacks here are empty, so the component does nothing.
/// </summary>
public class JInvoke : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
}
