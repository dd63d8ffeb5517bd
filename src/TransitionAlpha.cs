/*
 * Tweens the alpha of a UI Image, SpriteRenderer, Text or CanvasGroup on the same object between
 * from and to. Easing turns elapsed time into a value along a linear or quadratic curve.
 * TransitionAlpha moves t_ each frame in the direction dir_ and writes the eased alpha through the
 * target property. Start or start() builds currentParam_ from the inspector fields or takes one of
 * transitionParams, and startTransition begins after its delay. When a run ends, type decides
 * whether to stop, restart or reverse, completeAction fires, and oneTime removes the component.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public enum EaseType
{
    Linear,
    EaseInQuad,
    EaseOutQuad
}

public enum TweenType
{
    Once,
    Loop,
    PingPong
}

[System.Serializable]
public class TransitionParams
{
    public float duration;
    public float delay;
    public EaseType easing;
}

/// <summary>
/// Empty MonoBehaviour base that TransitionAlpha derives from.
/// </summary>
public class BaseTween : MonoBehaviour
{
    
}

public static class Easing
{
    /// <summary>
    /// t is elapsed time and d the duration, so t going from 0 to d moves the result from from to
    /// to. Results are not clamped. An enum value outside the switch returns 0.
    /// </summary>
    public static float changeValue(float from, float to, float t , float d, EaseType type)
    {
        float change = to - from;
        switch(type)
        {
            case EaseType.Linear:
                return Linear(t, from, change, d);
                
            case EaseType.EaseInQuad:
                return EaseInQuad(t, from, change, d);
                
            case EaseType.EaseOutQuad:
                return EaseOutQuad(t, from, change, d);
                
        }
        return 0;
    }

    /// <summary>
    /// Applies the chosen curve to each axis separately. An unknown type returns the zero vector.
    /// </summary>
    public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type)
    {
        float changeX = to.x - from.x;
        float changeY = to.y - from.y;
        float x, y;
        switch (type)
        {
            case EaseType.Linear:
                x = Linear(t, from.x, changeX, d);
                y = Linear(t, from.y, changeY, d);
                break;
            case EaseType.EaseInQuad:
                x = EaseInQuad(t, from.x, changeX, d);
                y = EaseInQuad(t, from.y, changeY, d);
                break;
            case EaseType.EaseOutQuad:
                x = EaseOutQuad(t, from.x, changeX, d);
                y = EaseOutQuad(t, from.y, changeY, d);
                break;
            default:
                x = 0;
                y = 0;
                break;
        }
        return new Vector2(x, y);
    }
    public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
    {
        float changeX = to.x - from.x;
        float changeY = to.y - from.y;
        float changeZ = to.z - from.z;
        float x, y, z;
        switch (type)
        {
            case EaseType.Linear:
                x = Linear(t, from.x, changeX, d);
                y = Linear(t, from.y, changeY, d);
                z = Linear(t, from.z, changeZ, d);
                break;
            case EaseType.EaseInQuad:
                x = EaseInQuad(t, from.x, changeX, d);
                y = EaseInQuad(t, from.y, changeY, d);
                z = EaseInQuad(t, from.z, changeZ, d);
                break;
            case EaseType.EaseOutQuad:
                x = EaseOutQuad(t, from.x, changeX, d);
                y = EaseOutQuad(t, from.y, changeY, d);
                z = EaseOutQuad(t, from.z, changeZ, d);
                break;
            default:
                x = 0;
                y = 0;
                z = 0;
                break;
        }
        return new Vector3(x, y, z);
    }

    public static float Linear(float t, float b, float c, float d)
    {
        // For b = 1, c = -1, d = 2 and t = 1 this gives 0.5, the halfway point.
        return c * t / d + b;
    }

    public static float EaseInQuad(float t, float b, float c, float d)
    {
        // Squares the normalised time, so the change starts slowly. For a fade from 1 to 0 at t/d
        // = 0.5 it returns -0.25 + 1 = 0.75.
        t = t / d;
        return c * t * t + b;
    }

    public static float EaseOutQuad(float t, float b, float c, float d)
    {
        t = t / d;
        // Equal to c·(2t − t²) on normalised time, so the change starts fast. For a fade from 1 to
        // 0 at t/d = 0.5 it returns 0.25.
        return -c * t * (t - 2) + b;
    }
}


public class TransitionAlpha : BaseTween
{
    /// <summary>
    /// from is the alpha at t = 0 and to the alpha at t = duration. duration and delay are in
    /// seconds and are used when start() gets no valid transitionParams index.
    /// </summary>
    public float from = 1, to, duration = 1, delay;
    /// <summary>
    /// useDelayInLoop makes each Loop or PingPong cycle wait out the delay again. oneTime destroys
    /// the component the first time a run reaches its end.
    /// </summary>
    public bool runOnStart = true, useDelayInLoop, oneTime = true;
    public TweenType type;
    public EaseType easing;
    public UnityEvent completeAction;
    public TransitionParams[] transitionParams;

    /// <summary>
    /// Update does nothing until this is set, either at once or later by delayStart.
    /// </summary>
    bool isRunning_;

    Image image_;
    SpriteRenderer spRend_;
    Text text_;
    CanvasGroup canvasGroup_;

    float t_ = 0;
    Color temp_;
    TransitionParams currentParam_;

    /// <summary>
    /// +1 plays forward from 0 toward duration, and -1 plays backward toward 0.
    /// </summary>
    int dir_ = 1;
    /// <summary>
    /// Reads and writes through the first component found, in the order Image, SpriteRenderer,
    /// Text, CanvasGroup. A CanvasGroup has only an alpha, so it reads back as black with that
    /// alpha, and only .a is written to it.
    /// </summary>
    Color target
    {
        get
        {
            if (image_)
                return image_.color;
            else if (spRend_)
                return spRend_.color;
            else if (text_)
                return text_.color;
            return new Color(0, 0, 0, canvasGroup_.alpha);
        }
        set
        {
            if (image_)
                image_.color = value;
            else if (spRend_)
                spRend_.color = value;
            else if (text_)
                text_.color = value;
            else
                canvasGroup_.alpha = value.a;
        }
    }
    void Awake()
    {
        // The components are looked up once, so one added after Awake is not seen.
        image_ = GetComponent<Image>();
        text_ = GetComponent<Text>();
        spRend_ = GetComponent<SpriteRenderer>();
        canvasGroup_ = GetComponent<CanvasGroup>();
       
    }
    // Use this for initialization
    void Start()
    {
        // Plays forward with the inspector values, with t_ and dir_ at their starting values of 0
        // and 1.
        if (runOnStart)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
            startTransition();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (!isRunning_)
            return;

        // With duration 1, from 1, to 0 and Linear, t_ = 0.25 gives an alpha of 0.75.
        t_ += Time.deltaTime * dir_;
        // Reading the whole color and writing it back keeps RGB unchanged and changes only alpha.
        temp_ = target;
        temp_.a = Easing.changeValue(from, to, t_, currentParam_.duration, currentParam_.easing);
        target = temp_;

        if ((dir_ == 1 && t_ >= currentParam_.duration) || (dir_ == -1 && t_ <= 0))
        {
            temp_ = target;
            // t_ usually overshoots by part of a frame, so the alpha is snapped to the exact end
            // value.
            temp_.a = dir_ == 1 ? to : from;
            target = temp_;
            switch (type)
            {
                case TweenType.Once:
                    isRunning_ = false;
                    completeAction.Invoke();
                    // Listeners added from code fire once and are then dropped. RemoveAllListeners
                    // leaves listeners set in the inspector in place.
                    completeAction.RemoveAllListeners();
                    break;
                // Loop jumps back to the start alpha, and t_ to the end it counts from.
                case TweenType.Loop:
                    t_ = dir_ == 1 ? 0 : currentParam_.duration;
                    temp_ = target;
                    temp_.a = dir_ == 1 ? from : to;
                    target = temp_;
                    completeAction.Invoke();
                    // With useDelayInLoop the run stops and restarts after the delay. Otherwise
                    // the next cycle continues on the next frame.
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
                case TweenType.PingPong:
                    // Keeps t_ at the end just reached and flips dir_, so the next cycle eases
                    // back. A forward run ending at duration 1 gives t_ = 1 and dir_ = -1.
                    t_ = dir_ == 1 ? currentParam_.duration : 0;
                    dir_ *= -1;
                    completeAction.Invoke();
                    if (useDelayInLoop)
                    {
                        isRunning_ = false;
                        startTransition();
                    }
                    break;
            }
            // Since oneTime defaults to true, Loop and PingPong also run just one cycle unless it
            // is cleared.
            if (oneTime)
                Destroy(this);
        }
    }

    /// <summary>
    /// Target of the delayed Invoke in startTransition.
    /// </summary>
    void delayStart()
    {
        isRunning_ = true;
    }

    void startTransition()
    {
        // A zero or negative delay starts at once and is stored as 0.
        if (currentParam_.delay <= 0)
        {
            currentParam_.delay = 0;
            isRunning_ = true;
            return;
        }
        Invoke("delayStart", currentParam_.delay);
    }

    public void playForward()
    {
        start(true);
    }

    public void playReverse()
    {
        start(false);
    }

    public void start(bool forward = true, int trIndex = -1)
    {
        // An index of -1 or one past the end of transitionParams falls back to the inspector
        // fields.
        if(trIndex == -1 || trIndex >= transitionParams.Length)
        {
            currentParam_ = new TransitionParams();
            currentParam_.duration = duration;
            currentParam_.delay = delay;
            currentParam_.easing = easing;
        }
        else
        {
            currentParam_ = transitionParams[trIndex];
        }
        // Reverse starts at duration and counts down to 0, so the alpha moves from to toward from.
        t_ = forward ? 0 : currentParam_.duration;
        dir_ = forward ? 1 : -1;
        startTransition();
    }

    /// <summary>
    /// Sets the alpha without touching t_, dir_ or whether the tween is running. resetAlphaToEnd
    /// does the same with to.
    /// </summary>
    public void resetAlphaToBegin()
    {
        temp_ = target;
        temp_.a = from;
        target = temp_;
    }

    public void resetAlphaToEnd()
    {
        temp_ = target;
        temp_.a = to;
        target = temp_;
    }
}
