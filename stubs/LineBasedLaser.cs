// A plain stand-in for the third-party 2D laser package's LineBasedLaser component: it draws
// nothing and only holds whether the laser bends in an arc. Not the package.
using UnityEngine;

namespace TwoDLaserPack
{
    public class LineBasedLaser : MonoBehaviour
    {
        public bool useArc;
    }
}
