/*
 * Loops a cloud layer across the sky. Each pass puts the clouds at their start x and a random
 * height between minY and maxY. It then tweens them left to local x -10 while they rise 0.15 and
 * shrink to 80 %, all over speed seconds. When the move ends, ResetClouds waits spawnInterval
 * seconds and then starts the next pass.
 */
using System;
using System.Collections;
using UnityEngine;

public class CloudsLooper : MonoBehaviour
{
    public float scaleX;
    public float scaleY;
    public float minY;
    public float maxY;
    public float spawnInterval;
    public float speed;
    public GameObject clouds;
    private float startX;

    public void Start()
    {
        startX = clouds.transform.position.x;
        StartLoop();
    }

    public void StartLoop()
    {
        float cloudsY = UnityEngine.Random.Range(minY, maxY);
        clouds.transform.position = new Vector3(startX, cloudsY, 0f);
        clouds.transform.localScale = new Vector3(scaleX, scaleY, 0f);
        Hashtable moveArgs = new Hashtable();
        moveArgs.Add("x", -10f);
        moveArgs.Add("y", cloudsY + 0.15f);
        moveArgs.Add("time", speed);
        moveArgs.Add("easeType", "linear");
        moveArgs.Add("isLocal", true);
        moveArgs.Add("oncomplete", "ResetClouds");
        moveArgs.Add("oncompletetarget", gameObject);
        iTween.MoveTo(clouds, moveArgs);
        Hashtable scaleArgs = new Hashtable();
        // Read right after the scale is set, so every axis becomes 0.8 times scaleX: a scaleX of
        // 1.5 gives 1.2.
        float targetScale = clouds.transform.localScale.x * 0.8f;
        scaleArgs.Add("scale", new Vector3(targetScale, targetScale, targetScale));
        scaleArgs.Add("time", speed);
        scaleArgs.Add("easeType", iTween.EaseType.linear);
        scaleArgs.Add("isLocal", true);
        iTween.ScaleTo(clouds, scaleArgs);
    }

    public void ResetClouds()
    {
        Invoke("StartLoop", spawnInterval);
    }
}
