/*
 * On start, swaps the behavior of this object's AIRig BasicMind for the given XML and asset map,
 * then reloads its "tree" binding.
 */
using UnityEngine;
using RAIN.Core;
using RAIN.Minds;
using RAIN.Action;
using System.Collections.Generic;

public class AIRigChanger : MonoBehaviour
{
	public TextAsset xml;
    [SerializeField]
    Dictionary<string, TextAsset> _behaviorAssets = new Dictionary<string, TextAsset>();
    void Start() 
    {
        ((BasicMind)GetComponent<AIRig>().AI.Mind).SetBehavior(xml, _behaviorAssets);
        ((BasicMind)GetComponent<AIRig>().AI.Mind).ReloadTreeBinding("tree");
    }
}
