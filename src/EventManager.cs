/*
 * A static hub that relays inventory and level events to any subscribers. Each Fire method raises
 * its event only when a handler is attached, so firing with no listeners does nothing. Level
 * events also pass an untyped data object through unchanged.
 */
using UnityEngine;

public class EventManager {

	public delegate void InventoryEvent(InventoryEventType type, InventoryItem item);
	public static event InventoryEvent OnInventoryEvent;

	public enum InventoryEventType { Collect, Select, Deselect, Combine };
	
	public static void FireInventoryEvent(InventoryEventType type, InventoryItem item)
	{
		if(OnInventoryEvent != null)
		{
			OnInventoryEvent(type,item);
		}
	}



	public delegate void LevelEvent(LevelEventType type, Level level, object data);
	public static event LevelEvent OnLevelEvent;
	public enum LevelEventType { OpenCloseup, CloseCloseup, GoBack};
	public static void FireLevelEvent(LevelEventType type, Level level, object data)
	{
		if(OnLevelEvent != null)
		{
			OnLevelEvent(type,level,data);
		}
	}
	

}
