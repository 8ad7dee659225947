/*
 * Closeup with no behaviour beyond registering itself as the static instance.
 */
using UnityEngine;

public class Closeup9_11 : Closeup 
{	
	public static Closeup9_11 instance;

	public override void Init()
	{
		instance = this;
	}
}
