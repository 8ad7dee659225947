/*
 * Loops the zeppelin this component is attached to. Each pass places it at its start x and a
 * random height between minY and maxY. It then tweens it left to local x -6.55 while it rises 0.15
 * and shrinks to half size, all over speed seconds. When the move ends, ResetZeppelin waits
 * spawnInterval seconds before the next pass.
 */
using System;
using System.Collections;
using UnityEngine;

public class ZeppelinLooper : MonoBehaviour
{
    public float scaleX;
    public float scaleY;
    public float minY;
    public float maxY;
    public float spawnInterval;
    public float speed;
    private GameObject zeppelin;
    private float startX;

    public void Start()
    {
        zeppelin = gameObject;
        startX = zeppelin.transform.position.x;
        StartLoop();
    }

    public void StartLoop()
    {
        float randomY = UnityEngine.Random.Range(minY, maxY);
        zeppelin.transform.position = new Vector3(startX, randomY, 0f);
        // The z scale is set to 0 here, but the scale tween then targets half of scaleX on all
        // three axes: a scaleX of 2 gives 1.
        zeppelin.transform.localScale = new Vector3(scaleX, scaleY, 0f);

        Hashtable moveTween = new Hashtable();
        moveTween.Add("x", -6.55f);
        moveTween.Add("y", randomY + 0.15f);
        moveTween.Add("time", speed);
        moveTween.Add("easeType", "linear");
        moveTween.Add("isLocal", true);
        moveTween.Add("oncomplete", "ResetZeppelin");
        moveTween.Add("oncompletetarget", gameObject);
        iTween.MoveTo(zeppelin, moveTween);

        Hashtable scaleTween = new Hashtable();
        float scale = zeppelin.transform.localScale.x * 0.5f;
        scaleTween.Add("scale", new Vector3(scale, scale, scale));
        scaleTween.Add("time", speed);
        scaleTween.Add("easeType", iTween.EaseType.linear);
        scaleTween.Add("isLocal", true);
        iTween.ScaleTo(zeppelin, scaleTween);
    }

    public void ResetZeppelin()
    {
        Invoke("StartLoop", spawnInterval);
    }
}
