// Stand-in for the 3D text package (TMPro), written for this project from how src/ calls it.
using UnityEngine;

namespace TMPro
{
    public class TextMeshPro : MonoBehaviour
    {
        public string text;
    }
}
