/*
 * Touch controls that all extend BaseComponent and report to a shared main object through
 * ComponentAction(component, value, action): a rotating dial, a sliding handle, a two-sprite
 * button and a drop target that uses up the selected inventory item. The dial and the slider each
 * keep a target, an angle or a position. Input moves that target at once, while the visible
 * transform eases toward it every frame, so snapping only has to change the target. Both report
 * "startDrag" on press, an empty action with the current value every frame, "release" on lift, and
 * "snap" after settling on the nearest configured point.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class Rotator : BaseComponent {
  
  public enum RotatorDirection {
    All,
    Left,
    Right
  }
  
  /// <summary>
  /// Left keeps only non-positive deltas, which come from the pointer turning counter-clockwise
  /// around the centre; Right keeps only clockwise turns; All keeps both.
  /// </summary>
  public RotatorDirection direction;
  private Vector3 screenPos;
  /// <summary>
  /// True from a press until release or until OnEnabled(false); while set, Update turns pointer
  /// motion into rotation.
  /// </summary>
  private bool dragging;
  
  public float targetAngle = 90;
  public float currentAngle = 90;
  /// <summary>
  /// The default bounds of ±10000 degrees leave targetAngle effectively unclamped.
  /// </summary>
  public float maxAngle = 10000;
  public float minAngle = -10000;
  /// <summary>
  /// Divisor for the per-frame approach of currentAngle to targetAngle; larger values turn the dial
  /// more slowly.
  /// </summary>
  public float easing = 10;
  public float value;
  public float minValue;
  public float maxValue;
  public float oldAngle;
  public float angle;
  public bool snap;
  public float[] snapAngles;
  public string soundId = "none";
  public float change;
  [HideInInspector]
  public Quaternion q;
	
  // Use this for initialization
  public override void Init () {
  }
  
  private void OnMouseDown() {
    if (!isEnabled || IsPointerOverUIObject())
      return;
    // The dial's centre in screen space; later pointer angles are measured around this point, so
    // it must be taken before the first Update of the drag.
    screenPos = Camera.main.WorldToScreenPoint (transform.position);
    var toPointer = Input.mousePosition - screenPos;
    // Seeds angle with the pointer's direction at press time, so the first dragged frame turns the
    // dial only by movement made after the press.
    angle = Mathf.Atan2 (toPointer.y, toPointer.x) * Mathf.Rad2Deg;
		dragging = true;
		if (main != null)
			main.ComponentAction (this, 0, "startDrag");
    
  }
  
  /// <summary>
  /// Sets target, shown angle and value together so the dial jumps with no easing; value is made
  /// equal to the angle in degrees.
  /// </summary>
  public void SetRotation(float r) {
    currentAngle = r;
    targetAngle = r;
    q = Quaternion.AngleAxis (currentAngle, Vector3.forward);
    transform.rotation = q;
    value = r;
    
  }
  
  public void SetValue(float n) {
    value = n;
  }

  /// <summary>
  /// Disabling ends any drag in progress. OnMouseUp clears dragging before its isEnabled check, so
  /// the dial stops following the pointer even though no release is reported.
  /// </summary>
  public override void OnEnabled(bool enable) {
    if (!enable) {
      OnMouseUp();
    }
  }
  
  private void OnMouseUp() {
    dragging = false;
    if (!isEnabled)
      return;
    if (snap)
      DoSnap();
		if (main != null)
			main.ComponentAction (this, value, "release");
  }
  
  private void DoSnap() {
    if (snapAngles == null || snapAngles.Length == 0)
      return;
    float snapAngle = targetAngle;
    
    float nearestDiff = 10000;
    for (int i = 0; i < snapAngles.Length; i++) {
      // Picks the snap angle nearest the current target, and ties keep the earlier entry. A
      // candidate must be closer than 10000 degrees to count, and with none found the target stays
      // unchanged.
      float diff = Mathf.Abs(snapAngles[i] - targetAngle);
      if (diff < nearestDiff) {
        nearestDiff = diff;
        snapAngle = snapAngles[i];
      }
    }
    targetAngle = snapAngle;
    // After a snap, value is overwritten with the snapped angle in degrees, which replaces the
    // clamped value range used while dragging.
    value = targetAngle;
    if (soundId != "none")
      Sounds.instance.Play(soundId, 0.2f, true, false);
    if (main != null)
      main.ComponentAction(this, targetAngle, "snap");
  }
  
  void Update () {
    if (dragging) {
    // Make the circle's position relative to the mouse
      oldAngle = angle;
      var toPointer = Input.mousePosition - screenPos;
      angle = Mathf.Atan2 (toPointer.y, toPointer.x) * Mathf.Rad2Deg;
      // DeltaAngle(angle, oldAngle) is oldAngle minus angle, wrapped to -180..180. If the pointer
      // angle goes from 10 to 20 degrees, delta is -10, targetAngle rises by 10 and value falls by
      // 10. The wrap keeps a crossing of the ±180 line from producing a jump of nearly 360.
      float delta = Mathf.DeltaAngle(angle, oldAngle);
      
      if (direction == RotatorDirection.Left)
        if (delta > 0) delta = 0;
      if (direction == RotatorDirection.Right)
        if (delta < 0) delta = 0;
      
      targetAngle -= delta;
      targetAngle = Mathf.Clamp(targetAngle, minAngle, maxAngle);
      
      // Value moves opposite to targetAngle and is clamped on its own range, so it can stop
      // changing while the dial still turns, or the other way round.
      value += delta;
      value = Mathf.Clamp(value, minValue, maxValue);
    }
      // Runs every frame, dragging or not, and covers 1/easing of the remaining gap each time.
      // With easing 10 and a 90-degree gap, the first frame turns 9 degrees, the next 8.1, and so
      // on.
      currentAngle += (targetAngle - currentAngle) / easing;
      q = Quaternion.AngleAxis (currentAngle, Vector3.forward);
      transform.rotation = q;
    if (main != null)
      main.ComponentAction(this, value, String.Empty);
  }
}
public class Slider : BaseComponent {
  
  public enum SliderType {
    Vertical,
    Horizontal,
    Both
  }
  
  /// <summary>
  /// Both has no branch in the drag or snap code, so a Both slider never moves under the pointer or
  /// snaps.
  /// </summary>
  public SliderType direction;
  public float xMin;
  public float xMax;
  public float yMin;
  public float yMax;
  private Vector3 offset ;
  /// <summary>
  /// Target position that the transform eases toward; drag, snap and ResetPosition write it, and
  /// only Update moves the transform.
  /// </summary>
  private Vector3 position;
  private Vector3 velocity =  Vector3.zero;
  public float smoothing = 0.1f;
  private bool dragging;
  public float value;
  public bool snap;
  public float[] snapPositions;
  /// <summary>
  /// Sideways shift across the slider's travel: a horizontal slider rises by adjust.y at xMax, and
  /// a vertical slider moves by adjust.x at yMin.
  /// </summary>
  public Vector2 adjust;
  private Vector3 startPosition;
  public int snapInt;
  
  public string soundId = "SnapWoosh";

	
  // Use this for initialization
  public override void Init () {
    // Takes the placed position as both the resting target and the base for the adjust offset, so
    // the object must already sit at its start point when Init runs.
    position = transform.position;
    startPosition = position;
    UpdateValue();
  }
  
  private void OnMouseDown() {
    if (!isEnabled)
      return;
    dragging = true;
    // The gap between the object and the pointer's world point at depth 10; adding it during the
    // drag keeps the grab point under the finger instead of jumping the centre to it.
    offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10));
		main.ComponentAction (this, value, "startDrag");
    
    
  }

  /// <summary>
  /// Puts the transform straight onto its target and clears the smoothing velocity, ending any ease
  /// that is still in progress.
  /// </summary>
  public override void Finish() {
    try {
      transform.position = position;
      velocity = Vector3.zero;
    } catch (Exception) {
      
    }
  }

  private void OnMouseUp() {
    dragging = false;
    if (!isEnabled)
      return;
		// Release is reported before DoSnap, so the main object sees the dragged value first and
		// then a separate "snap".
		main.ComponentAction (this, value, "release");
    if (snap)
      DoSnap();
  }
  
  private void DoSnap() {
    if (snapPositions == null || snapPositions.Length == 0)
      return;
    float snapPos;
    float val = 0;
    float nearestDiff = 10000;
    if (direction == SliderType.Horizontal) {
      float cur = position.x;
      snapPos = xMin;
      snapInt = 0;
      for (int i = 0; i < snapPositions.Length; i++) {
        float diff = Mathf.Abs(snapPositions[i] - cur);
        if (diff < nearestDiff) {
          nearestDiff = diff;
          snapInt = i;
          snapPos = snapPositions[i];
        }
      } 
      snapPos = Mathf.Clamp(snapPos, xMin, xMax);
      // Fraction of the travel at the snapped point. With xMin 0, xMax 4 and snap 1, val is 0.25.
      // val is sent with "snap", while the value field is rebuilt by UpdateValue from the new
      // target.
      val = ((snapPos - xMin) / (xMax - xMin));
      if (position.x == xMin)
        val = 0;
      val = Mathf.Clamp(val, 0, 1);
      
      float newY = startPosition.y + (((snapPos - xMin) / (xMax - xMin))) * adjust.y;
      position = new Vector3(snapPos, newY, transform.position.z);
    } else if (direction == SliderType.Vertical) {
      float cur = position.y;
      snapPos = yMin;
      snapInt = 0;
      for (int i = 0; i < snapPositions.Length; i++) {
        float diff = Mathf.Abs(snapPositions[i] - cur);
        if (diff < nearestDiff) {
          nearestDiff = diff;
          snapInt = i;
          snapPos = snapPositions[i];
        }
      }
      snapPos = Mathf.Clamp(snapPos, yMin, yMax);
      val = ((snapPos - yMin) / (yMax - yMin));
      if (position.y == yMin)
        val = 0;
      val = Mathf.Clamp(val, 0, 1);

      // The vertical case uses one minus the fraction, so the full adjust.x shift applies at yMin
      // and none at yMax.
      float newX = startPosition.x + ((1 - ((snapPos - yMin) / (yMax - yMin)))) * adjust.x;
      position = new Vector3(newX, snapPos, transform.position.z);
    }
    UpdateValue();
    if (Sounds.instance != null && soundId != "none" && soundId != null)
      Sounds.instance.Play(soundId, 0.5f, true, false);
    if (main != null)
      main.ComponentAction(this, val, "snap");
  }
  
  void Update () {
    // When doUpdate is off the slider neither moves nor reports, which freezes it mid-ease.
    if (!doUpdate)
      return;
    if (dragging) {
      Vector3 curScreenPoint = new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 10);
      if (direction == SliderType.Horizontal) {
        float newX = Camera.main.ScreenToWorldPoint(curScreenPoint).x + offset.x;
        newX = Mathf.Clamp(newX, xMin, xMax);
        // Example: xMin 0, xMax 4 and a dragged x of 1 give a fraction of 0.25, so y becomes
        // startPosition.y plus a quarter of adjust.y.
        float newY = startPosition.y + (((newX - xMin) / (xMax - xMin))) * adjust.y;
        position = new Vector3(newX, newY, transform.position.z);
      } else if (direction == SliderType.Vertical) {
        float newY = Camera.main.ScreenToWorldPoint(curScreenPoint).y + offset.y;
        newY = Mathf.Clamp(newY, yMin, yMax);
        float newX = startPosition.x + ((1 - ((newY - yMin) / (yMax - yMin)))) * adjust.x;
        position = new Vector3(newX, newY, transform.position.z);
      }
      UpdateValue();
    }
    // SmoothDamp eases the transform toward the target over about smoothing seconds, keeping its
    // speed in velocity between frames.
    transform.position = Vector3.SmoothDamp(transform.position, position, ref velocity, smoothing);
    if (main != null && isEnabled)
      main.ComponentAction(this, value, String.Empty);
  }
  
  /// <summary>
  /// Sends the target back to the minimum end of the travel with no adjust shift, and zeroes value;
  /// the object then eases there in Update.
  /// </summary>
  public void ResetPosition() {
    dragging = false;
		if (direction == SliderType.Horizontal)
      position = new Vector3(xMin, startPosition.y, transform.position.z);
		else
      position = new Vector3(startPosition.x, yMin, transform.position.z);
    value = 0;
  }
  
  /// <summary>
  /// Value runs from 0 at the minimum to 1 at the maximum of the travel; a Both slider leaves it
  /// unchanged.
  /// </summary>
  private void UpdateValue() {
    if (direction == SliderType.Horizontal) {
      value = (position.x - xMin) / (xMax - xMin);
    }
    if (direction == SliderType.Vertical) {
      value = (position.y - yMin) / (yMax - yMin);
    }
  }
  
}
public class SpriteButton : BaseComponent {
    public string id;
    public Sprite onSprite;
    public Sprite offSprite;

    public void Init () {

    }

    /// <summary>
    /// Reports press and lift as "down" and "up" with value 0 and leaves the sprite alone; SetState
    /// is the only thing that changes the look.
    /// </summary>
    void OnMouseDown () {
    if (!isEnabled)
      return;
    if (main != null)
      main.ComponentAction(this, 0, "down");
    }

    private void OnMouseUp () {
    if (!isEnabled)
      return;
    if (main != null)
      main.ComponentAction(this, 0, "up");
    }

    public void SetState (bool on = true) {
    if (on) {
      gameObject.GetComponent<SpriteRenderer>().sprite = onSprite;
    } else {
      gameObject.GetComponent<SpriteRenderer>().sprite = offSprite;
    }
    }




}
public class UseTarget : BaseComponent {
    public string id;
    public string soundId = "Use";
    
    // Use this for initialization
    public void Init () {

    }

    void OnMouseDown () {
    if (!isEnabled || IsPointerOverUIObject())
      return;
    // Acts only when the selected inventory item's type equals id. Then one item of that type is
    // removed and the id itself is sent as the action name. Any other tap does nothing.
    if (Inventory.instance.GetSelectedItemType() == id) {
      Inventory.instance.RemoveItemOfType(id);
      if (main != null)
        main.ComponentAction(this, 0, id);
      if (soundId != "none")
        Sounds.instance.Play(soundId, 0.4f, true, false);
    }
    }

    public void SetId(string newId) {
      id = newId;
    }
}
