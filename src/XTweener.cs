using UnityEngine;

/// <summary>
/// Base of the X tweens. Plays from factor 0 to 1 over duration, each time it is enabled or
/// played. Unscaled time, so tweens still run while the game is paused (timeScale 0).
/// </summary>
public abstract class XTweener : MonoBehaviour
{
    public float duration = 1f;

    private float factor;
    private bool playing;

    void OnEnable()
    {
        Play();
    }

    /// <summary>
    /// Restarts the tween from its start value.
    /// </summary>
    public void Play()
    {
        SetValue();
        factor = 0;
        playing = true;
        ChangeValue(factor);
    }

    void Update()
    {
        if (!playing)
            return;

        // A duration of 0 gives an infinite factor, which the lerps clamp to 1 on the first frame.
        factor += Time.unscaledDeltaTime / duration;
        ChangeValue(factor);
        playing = factor < 1;
    }

    public abstract void SetValue();

    public abstract void ChangeValue(float factor);

    public abstract void ObjectType();

    public virtual void SetStartValue()
    {
    }

    public virtual void SetEndValue()
    {
    }
}
