// Stand-in for the outline image effect (cakeslice.Outline): the renderer is not rebuilt, only the
// switches the game's scripts set.
using UnityEngine;

namespace cakeslice
{
    public class Outline : MonoBehaviour
    {
        public int color;
    }
}
