using UnityEngine;

/// <summary>
/// Moves this object's localPosition from `from` to `to` over duration after delay, with easing,
/// the way TransitionAlpha fades alpha.
/// </summary>
public class TransitionMove : BaseTween
{
    public Vector3 from, to;
    public float duration = 1, delay;
    public EaseType easing;

    bool isRunning_;
    float t_ = 0;
    int dir_ = 1;

    void Update()
    {
        if (!isRunning_)
            return;

        // When dir_ is -1 time runs backwards for reverse playback.
        t_ += Time.deltaTime * dir_;
        transform.localPosition = Easing.changeVector3(from, to, t_, duration, easing);

        // At the end the position snaps to the exact endpoint.
        if ((dir_ == 1 && t_ >= duration) || (dir_ == -1 && t_ <= 0))
        {
            transform.localPosition = dir_ == 1 ? to : from;
            isRunning_ = false;
        }
    }

    void delayStart()
    {
        isRunning_ = true;
    }

    public void playForward()
    {
        start(true);
    }

    public void playReverse()
    {
        start(false);
    }

    void start(bool forward)
    {
        t_ = forward ? 0 : duration;
        dir_ = forward ? 1 : -1;
        if (delay <= 0)
        {
            isRunning_ = true;
            return;
        }
        Invoke("delayStart", delay);
    }
}
