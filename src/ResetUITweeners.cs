using UnityEngine;

/// <summary>
/// Resets the tween when the object is disabled.
/// </summary>
/// Add it to any gameobject, which has a parent tween Gameobject
public class ResetUITweeners : MonoBehaviour {

    public UITweener[] uiTweeners;
	
    [Header("Modules to Reset On Disable")]
    public bool resetScaleTweeners;
    public bool resetPositionTweeners;
    public bool resetColorTweeners;

	void Start ()
    {
        // Collected once at start, so tweeners added to children later are not reset.
        uiTweeners = transform.GetComponentsInChildren<UITweener>();	
	}

    /// <summary>
    /// When the Object is disabled, Play the Tweeners Forward & Reset them
    /// </summary>
    void OnDisable ()
    {
        foreach (UITweener tweener in uiTweeners)
        {
            // A tweener matching several flags is still reset once, since each type test excludes
            // the others.
            if (resetScaleTweeners && (tweener is TweenScale))
            {
                // Playing forward first sets the direction, so the following reset returns it to
                // the start value rather than the end value.
                tweener.PlayForward();
                tweener.ResetToBeginning();
                // Re-enabling makes the tween play again from its start the next time the object
                // becomes active.
                tweener.enabled = true;
            }
            if (resetPositionTweeners && (tweener is TweenPosition))
            {
                tweener.PlayForward();
                tweener.ResetToBeginning();
                tweener.enabled = true;
            }
            if (resetColorTweeners && (tweener is TweenColor))
            {
                tweener.PlayForward();
                tweener.ResetToBeginning();
                tweener.enabled = true;
            }
        }
    }
}
