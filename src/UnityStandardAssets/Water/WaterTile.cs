/*
 * Lets a water tile find the reflection and water-base components that draw it, and tell them each
 * time a camera is about to render it. Start fills in whichever of the two was left unassigned,
 * looking on the parent first and on this object only when there is no parent. OnWillRenderObject
 * then passes this transform and the current camera to each one that was found.
 */
using UnityEngine;

namespace UnityStandardAssets.Water
{
    /// <summary>
    /// ExecuteInEditMode makes Start and the render callback run in the editor as well, so tiles
    /// work without entering play mode.
    /// </summary>
    [ExecuteInEditMode]
    public class WaterTile : MonoBehaviour
    {
        public PlanarReflection reflection;
        public WaterBase waterBase;
        
        public void Start ()
        {
            AcquireComponents();
        }
        
        
        private void AcquireComponents ()
        {
            if (!reflection)
            {
                if (transform.parent)
                {
                    reflection = transform.parent.GetComponent<PlanarReflection>();
                }
                else
                {
                    reflection = transform.GetComponent<PlanarReflection>();
                }
            }
            
            if (!waterBase)
            {
                if (transform.parent)
                {
                    waterBase = transform.parent.GetComponent<WaterBase>();
                }
                else
                {
                    waterBase = transform.GetComponent<WaterBase>();
                }
            }
            
        }
        
        
        public void OnWillRenderObject ()
        {
            if (reflection)
            {
                reflection.WaterTileBeingRendered(transform, Camera.current);
            }
            if (waterBase)
            {
                waterBase.WaterTileBeingRendered(transform, Camera.current);
            } 
        }
    }
}
