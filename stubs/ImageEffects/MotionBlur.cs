// Stand-in for the standard assets' MotionBlur camera effect, a renderer effect: only its enabled
// switch exists here.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    public class MotionBlur : Behaviour
    {
    }
}
