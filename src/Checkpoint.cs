using UnityEngine;

public class Checkpoint : MonoBehaviour
{
    public GameObject[] CPArray;

    private int CPIndex;

    /// <summary>
    /// Needs at least one checkpoint. Only the first one starts active.
    /// </summary>
    void Start()
    {
        CPIndex = 0;
        for (int i = 0; i < CPArray.Length; i++)
        {
            CPArray[i].SetActive(false);
        }
        CPArray[0].SetActive(true);
    }

    public void ChangeCheckpoint()
    {
        // The checkpoint just reached becomes the reset point. The next one then becomes the
        // target and the only active checkpoint; the last one stays the target.
        GameManager.instance.CurrentResetPoint = CPArray[CPIndex].transform;
        if (CPIndex == CPArray.Length - 1)
            return;
        CPIndex++;
        GameManager.instance.DestinationLookAtObject.Target = CPArray[CPIndex].transform;
        for (int i = 0; i < CPArray.Length; i++)
        {
            CPArray[i].SetActive(false);
        }
        CPArray[CPIndex].SetActive(true);
    }
}
