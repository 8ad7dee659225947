// A plain stand-in for Unity's Standard Assets water (PlanarReflection, WaterBase): nothing is
// rendered; each remembers the tile and camera of the last render it was handed. Not Unity's assets.
using UnityEngine;

namespace UnityStandardAssets.Water
{
    public class WaterTileReceiver : MonoBehaviour
    {
        public Transform lastTile;
        public Camera lastCamera;

        public void WaterTileBeingRendered(Transform tr, Camera currentCam)
        {
            lastTile = tr;
            lastCamera = currentCam;
        }
    }

    public class PlanarReflection : WaterTileReceiver { }

    public class WaterBase : WaterTileReceiver { }
}
