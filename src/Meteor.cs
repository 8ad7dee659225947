using System;
using UnityEngine;

/// <summary>
/// Moves an object from startPosition toward endPosition with speed that grows every frame. On
/// arrival it optionally shakes the level, then after waitTime restarts the same flight from the
/// start, repeating for as long as the object lives.
/// </summary>
public class Meteor : MonoBehaviour {
  public Vector3 startPosition;
  public Vector3 endPosition;
  public Vector3 position;
  public Vector2 velocity;
  public float angle;
  public float speed = 5;
  public float waitTime = 5;
  public bool shake = true;
  public bool start = true;
  public bool flying;
  public float acceleration = 1.01f;
  public float shakeScale = 1;
  
  // Use this for initialization
  void Start () {
    // With start off, the first flight waits waitTime seconds.
    if (!start)
      Invoke("StartFlying", waitTime);
    else
      StartFlying();
  }
  
  void StartFlying() {
    float xDiff = (endPosition.x - startPosition.x);
    float yDiff = (endPosition.y - startPosition.y);
    // The direction from start to end sets both the velocity, speed units per second along that
    // line, and the sprite's rotation.
    angle = (float)Math.Atan2(yDiff, xDiff);
    velocity.x = (float)Math.Cos(angle) * speed;
    velocity.y = (float)Math.Sin(angle) * speed;
    gameObject.transform.localRotation = Quaternion.Euler(0, 0, angle * Mathf.Rad2Deg);
    flying = true;
    position = startPosition;
  }
  
  // Update is called once per frame
  void Update () {
    if (flying) {
      // The growth is per frame, not per second: at 1.01, after 100 frames the speed is about 2.7
      // times its first value.
      velocity.x *= acceleration;
      velocity.y *= acceleration;
      
      position.x += velocity.x * Time.deltaTime;
      position.y += velocity.y * Time.deltaTime;
      gameObject.transform.localPosition = position;
      
      float xDiff = position.x - endPosition.x;
      float yDiff = position.y - endPosition.y;
      // Arrival counts when the remaining gap on both axes is no larger than one frame's step on
      // that axis.
      if (Math.Abs(xDiff) <= Math.Abs(velocity.x * Time.deltaTime) && Math.Abs(yDiff) <= Math.Abs(velocity.y * Time.deltaTime)) {
        HitGround ();
      }
    }
  }
  
  void HitGround() {
    flying = false;
    Invoke("StartFlying", waitTime);
    if (shake)
      Level.instance.Explode(0.6f, 1.1f, 0.4f * shakeScale, 0.3f * shakeScale);
  }
}
