using UnityEngine;
using UnityEngine.UI;

public class InventoryItem : MonoBehaviour
{
	public string type;
    public int slot;
    
    public Image image;
    public Button button;
    
    public void SetData(string t, int s)
    {
        type = t;
        slot = s;
    	Sprite sprite = Resources.Load<Sprite>("Level" + Level.instance.levelId + "/" + type);
    	image.sprite = sprite;
    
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
