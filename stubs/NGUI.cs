// Stand-in for NGUI's tweens (not NGUI), written from the game's callers: a tween's factor
// advances from 0 to 1 over its duration while it is enabled, and its value is applied.
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float tweenFactor;

    /// <summary>Plays toward the end, from where it is.</summary>
    public void PlayForward()
    {
        enabled = true;
    }

    /// <summary>Back to the start, the value applied.</summary>
    public void ResetToBeginning()
    {
        tweenFactor = 0f;
        OnUpdate(tweenFactor);
    }

    /// <summary>At the end the tween disables itself.</summary>
    void Update()
    {
        tweenFactor = Mathf.Clamp01(tweenFactor + Time.deltaTime / duration);
        OnUpdate(tweenFactor);
        enabled = tweenFactor < 1f;
    }

    protected abstract void OnUpdate(float factor);
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor)
    {
        Vector3 euler = Vector3.Lerp(from, to, factor);
        transform.localRotation = Quaternion.Euler(euler.x, euler.y, euler.z);
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);

    protected override void OnUpdate(float factor)
    {
        transform.localScale = Vector3.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float factor)
    {
        transform.localPosition = Vector3.Lerp(from, to, factor);
    }
}

/// <summary>Keeps its current colour in value, for a widget to show.</summary>
public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white, value = Color.white;

    protected override void OnUpdate(float factor)
    {
        value = Color.Lerp(from, to, factor);
    }
}
