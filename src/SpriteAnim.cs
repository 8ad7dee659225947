/*
 * Frame-by-frame sprite animator that steps through one of several sprite sets on a timer. Each
 * frame goes to whichever of SpriteRenderer, MeshRenderer material or UI Image sits on the target
 * object. Update advances frames while playing. SetAnimation, SetFrame, Stop and both step methods
 * all go through RenderFrame, which clamps the index and draws.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpriteAnim : MonoBehaviour
{
    public GameObject AnimatedGameObject;
    /// <summary>
    /// -1 means unset; Start replaces it with the first set's length, so the whole set plays before
    /// wrapping.
    /// </summary>
    public int endFrame = -1;
    /// <summary>
    /// Seconds between frames, compared against Time.time in Update; 0.07 gives roughly 14 frames
    /// per second.
    /// </summary>
    public float speed = 0.07f;
    public int frame;
    public int currentAnimation = 0;
    public AnimSpriteSet[] AnimationSets;
    public int startFrame;
    public float lastTime = 0;
    public bool playing = false;
    public bool hideOnComplete;
    SpriteRenderer spriteRenderer;
    Image image;
    MeshRenderer meshRenderer;
    
    void Start()
    {
        frame = startFrame;
        if (endFrame == -1) endFrame = AnimationSets[0].Anim_Sprites.Length;
        if(AnimatedGameObject == null)AnimatedGameObject = gameObject;
        spriteRenderer = AnimatedGameObject.GetComponent<SpriteRenderer>();
        meshRenderer = AnimatedGameObject.GetComponent<MeshRenderer>();
        image = AnimatedGameObject.GetComponent<Image>();
    }

    public void SetAnimation(int id)
    {
        currentAnimation = id;
        endFrame = AnimationSets[id].Anim_Sprites.Length;
        RenderFrame();
    }

    public void Play()
    {
        playing = true;
    }

    public void Stop(int f = -1)
    {
        if (f != -1) frame = f;
        playing = false;
        RenderFrame();
    }

    public void SetSpeed(float s)
    {
        speed = s;
    }

    public void SetFrame(int frameId)
    {
        frame = frameId;
        RenderFrame();
    }

    void Update()
    {
        if (playing && Time.time - lastTime > speed)
        {
            lastTime = Time.time;
            ShowNextFrame();
        }
    }

    public void ShowPreviousFrame()
    {
        frame--;
        if (frame < 0)
        {
            frame = AnimationSets[currentAnimation].Anim_Sprites.Length - 1;
        }
        RenderFrame();
    }

    public void ShowNextFrame()
    {
        frame++;
        // Reaching endFrame restarts at startFrame and, with hideOnComplete, destroys the object.
        // For example, with endFrame 8, frame 7 steps to 8 and is reset to startFrame.
        if (frame == endFrame)
        {
            OnComplete();
        }
        RenderFrame();
    }

    void OnComplete()
    {
        frame = startFrame;
        if (hideOnComplete)
        {
            Destroy(gameObject);
        }
    }
    
    void RenderFrame()
    {        
        // Any frame past the current set's end falls back to 0, for example after SetAnimation
        // switches to a shorter set.
        if (frame >= (AnimationSets[currentAnimation].Anim_Sprites.Length) ||
            currentAnimation > (AnimationSets.Length - 1))
        {
            frame = 0;
        }
        Sprite sprite = AnimationSets[currentAnimation].Anim_Sprites[frame];
        if (spriteRenderer != null)
        {
            spriteRenderer.sprite = sprite;
        }
        if (meshRenderer != null)
        {
            meshRenderer.material.mainTexture = sprite.texture;
        }
        if (image != null)
        {
            image.sprite = sprite;
            image.SetNativeSize();
        }
    }
}

[System.Serializable]
public class AnimSpriteSet
{
    public string AnimationName;
    public Sprite[] Anim_Sprites;
}
