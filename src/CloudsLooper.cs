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
        this.startX = this.clouds.transform.position.x;
        this.StartLoop();
    }

    public void StartLoop()
    {
        float num = UnityEngine.Random.Range(this.minY, this.maxY);
        this.clouds.transform.position = new Vector3(this.startX, num, 0f);
        this.clouds.transform.localScale = new Vector3(this.scaleX, this.scaleY, 0f);
        Hashtable hashtable = new Hashtable();
        hashtable.Add("x", -10f);
        hashtable.Add("y", num + 0.15f);
        hashtable.Add("time", this.speed);
        hashtable.Add("easeType", "linear");
        hashtable.Add("isLocal", true);
        hashtable.Add("oncomplete", "ResetClouds");
        hashtable.Add("oncompletetarget", base.gameObject);
        iTween.MoveTo(this.clouds, hashtable);
        Hashtable hashtable2 = new Hashtable();
        float num2 = this.clouds.transform.localScale.x * 0.8f;
        hashtable2.Add("scale", new Vector3(num2, num2, num2));
        hashtable2.Add("time", this.speed);
        hashtable2.Add("easeType", iTween.EaseType.linear);
        hashtable2.Add("isLocal", true);
        iTween.ScaleTo(this.clouds, hashtable2);
    }

    public void ResetClouds()
    {
        base.Invoke("StartLoop", this.spawnInterval);
    }
}
