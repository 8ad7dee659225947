/*
 * Melts the lock: its component action disables it, fades the lock over two seconds, then reports
 * "breakDoor" to the level.
 */
using UnityEngine;
using System;

public class Closeup4_4 : Closeup {
	public static Closeup4_4 instance;

	public GameObject lockObject;

	public Closeup4_4() {
	}

	#region implemented abstract members of Closeup

	public override void Init () {
		instance = this;
	}
	
	public override void Tapped (String tapId)
	{
		switch (tapId)
		{
			
	
		}
	}
	
	public override void ComponentAction (BaseComponent component, float value, string action = "")
	{
		if (component.gameObject.name == "lock")
		{
			component.Enable(false, true);
			Utils.Fade(lockObject, 0f, 2f, 0f);

			// The delay matches the fade length, so the door breaks once the lock has gone.
			Invoke("OnLockMelted", 2f);
		}

	
	}

	private void OnLockMelted() {
		level.CloseupAction("breakDoor");

	}
	#endregion
}
