/*
 * Registers itself as the static instance on Init; its only tap case, "dummy", does nothing.
 */
using UnityEngine;

public class Closeup11_5 : Closeup
{

	public static Closeup11_5 instance;

	#region implemented abstract members of Closeup

	public override void Init ()
	{
		instance = this;
	}

	public override void Tapped (string tapId)
	{
		switch (tapId) {
		case "dummy":
			break;
		}
	}

	#endregion
}
