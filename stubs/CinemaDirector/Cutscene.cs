// Stand-in for the cutscene package (CinemaDirector), written for this project from how src/ calls it.
// Keeps whether the cutscene plays; nothing is shown.
using UnityEngine;

namespace CinemaDirector
{
    public class Cutscene : MonoBehaviour
    {
        public bool playing;
        public void Play() { playing = true; }
        public void Skip() { playing = false; }
    }
}
