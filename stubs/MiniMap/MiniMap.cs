// Stand-in for the minimap package (bl_MiniMap, bl_MiniMapItem), written for this project from how src/ calls it.
// Draws nothing; keeps the target and whether each item's icon shows.
using UnityEngine;

public class bl_MiniMap : MonoBehaviour
{
    public GameObject m_Target;
}

public class bl_MiniMapItem : MonoBehaviour
{
    public bool iconShown = true;
    public void ShowItem() { iconShown = true; }
    public void HideItem() { iconShown = false; }
}
