// Stand-in for the AI package (RAIN.*), written for this project from how src/ calls it.
// src/ imports these three namespaces without using anything in them.
namespace RAIN.Action { }
namespace RAIN.Navigation.Graph { }
namespace RAIN.Movement { }

namespace RAIN.Core
{
    using UnityEngine;

    public class AIRig : MonoBehaviour
    {
        AI ai;
        // Made on first use, so a copied rig never shares its mind with the original.
        public AI AI { get { return ai ?? (ai = new AI()); } }
    }

    public class AI
    {
        public RAIN.Minds.BasicMind Mind = new RAIN.Minds.BasicMind();
    }
}

namespace RAIN.Minds
{
    using System.Collections.Generic;
    using UnityEngine;

    // Keeps the behaviour tree it was given and the name of the binding last reloaded.
    public class BasicMind
    {
        public TextAsset BehaviorTree;
        public string TreeBinding;
        public void SetBehavior(TextAsset tree, Dictionary<string, TextAsset> assets) { BehaviorTree = tree; }
        public void ReloadTreeBinding(string binding) { TreeBinding = binding; }
    }
}
