/*
 * Static helpers for the game's UI and sprites. They fade objects through iTween and set alpha on
 * every UI Graphic or SpriteRenderer down a hierarchy. They also switch off a tap area by
 * disabling its BoxCollider2D, map a world point onto the overlay canvas through the main camera,
 * and test whether two segments cross. The methods share no state.
 */
using UnityEngine;
using UnityEngine.UI;

public static class Utils
{
    public static void Fade(GameObject go, float alpha, float time, float delay = 0f)
    {
        iTween.FadeTo(go, iTween.Hash("alpha", alpha, "time", time, "delay", delay));
    }

    public static void FadeFrom(GameObject go, float alpha, float time, float delay = 0f)
    {
        iTween.FadeFrom(go, iTween.Hash("alpha", alpha, "time", time, "delay", delay));
    }

    public static void SetGameObjectAlpha(GameObject go, float alpha)
    {
        Graphic graphic = go.GetComponent<Graphic>();
        if (graphic != null)
        {
            Color color = graphic.color;
            color.a = alpha;
            graphic.color = color;
        }
        // Children are visited whatever their active state, and an object without a Graphic is
        // skipped while its children are still reached.
        for (int i = 0; i < go.transform.childCount; i++)
            SetGameObjectAlpha(go.transform.GetChild(i).gameObject, alpha);
    }

    public static void SetGameObjectSpriteAlpha(GameObject go, float alpha)
    {
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        if (sprite != null)
        {
            Color color = sprite.color;
            color.a = alpha;
            sprite.color = color;
        }
        for (int i = 0; i < go.transform.childCount; i++)
            SetGameObjectSpriteAlpha(go.transform.GetChild(i).gameObject, alpha);
    }

    public static void RemoveTapArea(GameObject go)
    {
        BoxCollider2D tapArea = go.GetComponent<BoxCollider2D>();
        if (tapArea != null)
            tapArea.enabled = false;
    }

    // The inventory sits on an overlay canvas, where a world point shows at its screen point.
    public static Vector2 WorldToCanvasPosition(Vector3 position)
    {
        return Camera.main.WorldToScreenPoint(position);
    }

    // True when segment p1-p2 crosses segment p3-p4; touching ends and parallel segments count as apart.
    public static bool FasterLineSegmentIntersection(Vector2 p1, Vector2 p2, Vector2 p3, Vector2 p4)
    {
        float ax = p2.x - p1.x, ay = p2.y - p1.y;
        float bx = p3.x - p4.x, by = p3.y - p4.y;
        float cx = p1.x - p3.x, cy = p1.y - p3.y;

        // The denominator is the cross product of the two directions, and alpha/denominator and
        // beta/denominator are the crossing point's fractions along each segment. The sign
        // branches test 0 < fraction < 1 without dividing. For (0,0)-(2,2) and (0,2)-(2,0):
        // denominator -8, alpha -4, beta -4, both fractions 0.5, so true.
        float denominator = ay * bx - ax * by;
        float alpha = by * cx - bx * cy;
        float beta = ax * cy - ay * cx;

        if (denominator > 0)
            return alpha > 0 && alpha < denominator && beta > 0 && beta < denominator;
        if (denominator < 0)
            return alpha < 0 && alpha > denominator && beta < 0 && beta > denominator;
        return false;
    }
}
