// Stand-in for the mesh explosion package (Exploder.Utils), written for this project from how src/ calls it.
// No pieces fly: the exploded object just disappears (is deactivated).
using UnityEngine;

namespace Exploder.Utils
{
    public class ExploderSingleton
    {
        public static readonly ExploderSingleton ExploderInstance = new ExploderSingleton();
        public void ExplodeObject(GameObject obj) { obj.SetActive(false); }
    }
}
