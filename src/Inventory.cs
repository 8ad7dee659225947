/*
 * Holds up to five collected items in UI slots, lets the player select them and combines pairs
 * into new items. CollectItem puts a new item into the first empty slot and flies it there with an
 * iTween move that disables input until CollectionComplete runs. ItemClicked routes clicks: a
 * second click on the selected item deselects it, a matching pair is replaced by its combination
 * result, and any other item takes over the selection. Select, deselect, collect and combine are
 * reported through EventManager inventory events. Init must run before collecting, since it
 * creates the items array.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
	
	/// <summary>
	/// Set in Start, so other scripts can reach it only after this component has started.
	/// </summary>
	public static Inventory instance;
	/// <summary>
	/// Indexed by slot; a null entry marks a free slot. Init sizes it to numSlots.
	/// </summary>
	public GameObject[] items;
	public GameObject[] slots;
	public GameObject itemPrefab;
	public Sprite slotNormalState;
	public Sprite slotSelectedlState;
	public List<ItemCombination> combinations;
	
	public Vector2 slotStart = new Vector2(8,265);
	public Vector2 slotSize = new Vector2(100, 100);
	
	[HideInInspector]
	public InventoryItem selectedItem;
	
	private int numSlots = 5;

	[HideInInspector]
	public bool isEnabled = true;
	
	void Start ()
	{
		instance = this;
		Init();
	}
	
	#region Data
	
    public void Init()
	{
		combinations = new List<ItemCombination>();

		//Level 1
		combinations.Add(new ItemCombination("Level1Gear", "Level1Handle", new string[] { "Level1HandleGear" }));

		//Level 4
		combinations.Add(new ItemCombination("Level4Knife", "Level4Orange", new string[] { "Level4OrangeCut" }));
		combinations.Add(new ItemCombination("Level4CupOrange", "Level4SyringeFull", new string[] { "Level4CupAcid" }));
		
		//Level 5
		combinations.Add(new ItemCombination("Level5Diamond", "Level5GlassCutter", new string[] { "Level5GlassCutterDiamond" }));

		//Room 12
		combinations.Add(new ItemCombination("Room12BucketNoPicker", "Room12Picker", new string[] { "Room12BucketEmpty" }));

		//Room 14
		combinations.Add(new ItemCombination("Room14Paperclips", "Room14Pliers", new string[] { "Room14Sperc" }));
		combinations.Add(new ItemCombination("Room14Bottle", "Room14Cloth", new string[] { "Room14Clothwet" }));		

		//Room 15
		combinations.Add(new ItemCombination("Room15Brush", "Room15CupPowder", new string[] { "Room15BrushPowder" }));
		
		items = new GameObject[numSlots];
	}
	
	#endregion Data
	
	#region Selectors
    
    public void ItemClicked(InventoryItem item)
    {
		// Clicks are ignored while a collect animation is running.
		if(!isEnabled)
			return;

		//we have a current selected item    	
		if(selectedItem != null)
    	{
			if(item == selectedItem)
			{
				DeselectItem();
			}else
			{
				//Check for combinations
				string[] comb = CheckCombination(selectedItem, item);
				if(comb != null)
				{
					// The result appears at the later of the two slots, e.g. items in slots 1 and
					// 3 combine at slot 3's position.
					Vector2 combinedPosition = slots[selectedItem.slot].transform.position;
					if(item.slot > selectedItem.slot)
						combinedPosition = slots[item.slot].transform.position;

					// Removing both inputs first frees their slots, so the results can reuse them
					// through FindFirstFreeSlot; every item of each type is removed, not just the
					// clicked one.
					RemoveItemOfType(selectedItem.type);
					RemoveItemOfType(item.type);
					
					foreach(string c in comb)
					{
						CollectItem(c, combinedPosition);
					}

					EventManager.FireInventoryEvent(EventManager.InventoryEventType.Combine, null);
				}else
				{
					DeselectItem();
					SelectItem(item);
				}
			}
    	}else
    	{
    		SelectItem(item);
    	}
    }
    
    internal void Clear()
    {
		for(int i = 0; i < items.Length; i++)
		{
			if(items[i] != null)
			{
				InventoryItem inv = items[i].GetComponent(typeof(InventoryItem)) as InventoryItem;
				inv.Dispose();
				DestroyObject(items[i]);
				items[i] = null;
			}
		}

		// Restores the selected slot's sprite and clears the reference after the items are gone.
		DeselectItem();
    }

	string[] CheckCombination(InventoryItem item1, InventoryItem item2)
	{
		for(int i = 0; i < combinations.Count; i++)
		{	
			// Pairs match in either order, so the knife and orange combine whichever is selected
			// first.
			if(combinations[i].itemId1 == item1.type && combinations[i].itemId2 == item2.type
				|| combinations[i].itemId1 == item2.type && combinations[i].itemId2 == item1.type)
			{
				return combinations[i].result;
			}
		}

		return null;
	}
    
    public void SelectItem(InventoryItem item)
    {
        Image image = slots[item.slot].GetComponent<Image>();
        image.sprite = slotSelectedlState;
    	selectedItem = item;

		Sounds.instance.Play("Click", 0.6f, true);
		EventManager.FireInventoryEvent(EventManager.InventoryEventType.Select, item);
    }
    
    public string GetSelectedItemType()
    {
    	if(selectedItem != null)
    		return selectedItem.type;
    	
    	return "none";
    }
    
    public void DeselectItem()
    {
    	if(selectedItem == null)
    		return;

        Image image = slots[selectedItem.slot].GetComponent<Image>();
        image.sprite = slotNormalState;

        EventManager.FireInventoryEvent(EventManager.InventoryEventType.Deselect, selectedItem);
        // Cleared only after the event fires, so listeners still receive the deselected item.
        selectedItem = null;
    }
    
    #endregion Selectors
    
    #region Collection

	public GameObject CollectItem(string type, Vector2 startPosition = default(Vector2), bool instant = false)
	{
		// When every slot is full, no item is created and null is returned.
		int slot = FindFirstFreeSlot();
		GameObject item = null;
		if(slot > -1)
		{
			item = GameObject.Instantiate (itemPrefab);
			items[slot] = item;
			item.transform.SetParent(gameObject.transform);
			item.transform.localScale = Vector3.one;
			
			InventoryItem inv = item.GetComponent(typeof(InventoryItem)) as InventoryItem;
			inv.SetData(type, slot);

			// startPosition is a world position; the tween then moves in local space to the slot's
			// local position.
			item.transform.position = startPosition;
			EventManager.FireInventoryEvent(EventManager.InventoryEventType.Collect, inv);

			if(!instant)
			{
				Hashtable ht = new Hashtable();
                ht.Add("time", 0.8f);
                ht.Add("easeType", iTween.EaseType.linear);
                ht.Add("isLocal", true);
                ht.Add("position", slots[slot].transform.localPosition);
                ht.Add("oncomplete", "CollectionComplete");
                ht.Add("oncompletetarget", gameObject);
                // Input stays off until iTween calls CollectionComplete on this object at the end
                // of the 0.8 second move.
                Enable(false);
                
				iTween.MoveTo(item, ht);
				Sounds.instance.Play("Woosh", 0.8f, true);
			}else
			{
				// Instant collection skips the animation and sound and leaves the enabled state
				// unchanged.
				item.transform.localPosition = slots[slot].transform.localPosition;
			}	            
		}
		
		return item;
	}
	
	public void CollectionComplete()
	{
		Enable(true);
	}

	public void RemoveItemOfType(string type)
	{
		for(int i = 0; i < items.Length; i++)
		{
	        if(items[i] != null)
	        {
                InventoryItem inv = items[i].GetComponent(typeof(InventoryItem)) as InventoryItem;
                if(inv.type == type)
                {
                	//Deselect the item if selected
                	if(inv == selectedItem)
                		DeselectItem();

                	//Destroy item
                	inv.Dispose();
					DestroyObject(items[i]);
					items[i] = null;
                }
			}
		}
	}

	#endregion Collection
	
	/// <summary>
	/// Returns the lowest index with a null item, or -1 when none is free.
	/// </summary>
	int FindFirstFreeSlot()
	{
		int slot = -1;
		for(int i = 0; i < slots.Length; i++)
		{
			if(items[i] == null)
			{
				slot = i;
				break;
			}
		}
		
		return slot;
	}

	/// <summary>
	/// Returns the lowest slot holding an item of the given type, or -1.
	/// </summary>
	public int GetSlotPositionOfType(string type)
	{
		int slot = -1;
		for(int i = 0; i < slots.Length; i++)
		{
			if(items[i] != null && items[i].GetComponent<InventoryItem>().type == type)
			{
				slot = i;
				break;
			}
		}
		
		return slot;
	}

	public void Enable(bool enable)
	{
		isEnabled = enable;
	}
}

/// <summary>
/// One recipe: two item types, in either order, turning into the listed result types.
/// </summary>
public class ItemCombination
{
	public string itemId1;
	public string itemId2;
	public string[] result;
	
	public ItemCombination(string id1, string id2, string[] res)
	{
		itemId1 = id1;
		itemId2 = id2;
		result = res;
	}
}
