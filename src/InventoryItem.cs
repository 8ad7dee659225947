/*
 * An inventory entry: SetData loads its sprite from the current level's resource folder by type,
 * and clicks forward to Inventory.ItemClicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour
{
	public string type;
    public int slot;
    
    public Image image;
    public Button button;
    
    public void SetData(string itemType, int slotIndex)
    {
        type = itemType;
        slot = slotIndex;
    	// E.g. levelId 4 and type "Level4Knife" load "Level4/Level4Knife".
    	image.sprite = Resources.Load<Sprite>("Level" + Level.instance.levelId + "/" + type);
    
    	image.SetNativeSize();
	}

	public void Clicked()
	{
		Sounds.instance.Play("Click", 0.8f, true);
		Inventory.instance.ItemClicked(this);
	}

	internal void Dispose()
	{
		button.onClick.RemoveAllListeners();
	}
}
