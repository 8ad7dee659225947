/*
 * Drives a UV flashlight reveal: while the UV flashlight item is selected, a cutout circle of size
 * 4 is set through the shader parameter _CutoutParams, and dragging on this object moves it.
 * Update eases the circle's position toward the pointer with SmoothDamp and pushes it to the
 * material every frame. Pressing with the printed sheet selected places the sheet instead.
 */
using UnityEngine;

public class Closeup8_12 : Closeup
{
    public static Closeup8_12 instance;

    public SpriteRenderer spriteUV;
    float size;
    float targetSize;
    Vector3 offset;
    public float smoothing = 0.1f;
    Vector3 position;
    Vector3 targetPosition;
    Vector3 startPosition = new Vector3(0, 1f);
    Vector3 velocity = Vector3.zero;
    public GameObject sheet;
    public bool flashlightOn;
    bool dragging;

    public override void Init()
    {
        instance = this;
        // Removing the handler before adding it keeps a repeated Init from registering it twice.
        EventManager.OnInventoryEvent -= HandleInventoryEvent;
        EventManager.OnInventoryEvent += HandleInventoryEvent;
        UpdateFlashlight();
    }

    void OnDisable()
    {
        // Clears dragging so that a closed closeup does not resume following the pointer when it
        // is shown again.
        dragging = false;
    }

    void OnDestroy()
    {
        EventManager.OnInventoryEvent -= HandleInventoryEvent;
    }

    void OnMouseDown()
    {
        if (Inventory.instance.GetSelectedItemType() == "Room8sheetPrinted")
        {
            sheet.SetActive(true);
            Inventory.instance.RemoveItemOfType("Room8sheetPrinted");
            Sounds.instance.Play("SnapWoosh", 0.6f, true, false);
            Closeup8_8.instance.PlaceSheet();
            return;
        }

        if (flashlightOn == false)
        {
            return;
        }

        dragging = true;
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
    }

    void OnMouseUp()
    {
        dragging = false;
    }

    void Update()
    {

        if (dragging)
            targetPosition = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
        // Runs even when not dragging, so the circle keeps gliding to the last target; smoothing
        // is roughly the time it takes to get there.
        position = Vector3.SmoothDamp(position, targetPosition, ref velocity, smoothing);
        UpdateFlashlight();
    }

    public override void UpdateChild()
    {
        UpdateFlashlight();
    }

    private void HandleInventoryEvent(EventManager.InventoryEventType type, InventoryItem item)
    {
        if (type == EventManager.InventoryEventType.Select && item.type == "Room8flashlightUV")
        {
            ShowFlashlight(true);
        }
        else if (type == EventManager.InventoryEventType.Deselect && item.type == "Room8flashlightUV")
        {
            ShowFlashlight(false);
        }
    }

    void UpdateFlashlight()
    {
        if (spriteUV == null)
        {
            return;
        }

        spriteUV.material.SetVector("_CutoutParams", new Vector4(position.x, position.y, size, 6));
    }

    void ShowFlashlight(bool show)
    {
        flashlightOn = show;
        // Size 0 hides the cutout; both positions are reset to startPosition, so each selection
        // starts at (0, 1).
        size = flashlightOn ? 4 : 0;
        position = startPosition;
        targetPosition = startPosition;
        UpdateFlashlight();
    }

    #region TapDetection
    // CALLED BY CLOSEUP TAP
    public override void Tapped(string tapId)
    {
    }
    #endregion
}
