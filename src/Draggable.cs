/*
 * Lets an item be dragged with the mouse inside a rectangle. The press stores the offset between
 * the item and the pointer. Each drag moves the item to the pointer plus that offset, clamped to
 * the bounds, at its own z.
 */
using UnityEngine;

public class Draggable : MonoBehaviour
{
    public Closeup14_5 main;
    public float xMin, xMax, yMin, yMax;
    Vector3 offset;

    void OnMouseDown()
    {
        Sounds.instance.Play("Paper");
        offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
    }

    void OnMouseDrag()
    {
        Vector3 point = Camera.main.ScreenToWorldPoint(Input.mousePosition);
        point.x = Mathf.Clamp(point.x + offset.x, xMin, xMax);
        point.y = Mathf.Clamp(point.y + offset.y, yMin, yMax);
        point.z = gameObject.transform.position.z;
        gameObject.transform.position = point;
    }
}
