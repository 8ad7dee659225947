/*
 * A window that adds nothing beyond the base back-button wiring.
 */
using UnityEngine;

public class Credits : BaseWindow
{
	public override void Init()
    {
		base.Init();
    }
}
