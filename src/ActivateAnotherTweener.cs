using UnityEngine;
using System.Collections;

public class ActivateAnotherTweener : MonoBehaviour {

    public TweenRotation[] rotationalTweens;
    public TweenScale[] scalingTweens;

	void Start () {
        // Overwrites any arrays set in the inspector with the tweens on this object, in component
        // order.
        rotationalTweens = gameObject.GetComponents<TweenRotation>();
        scalingTweens = gameObject.GetComponents<TweenScale>();
	}
	
    /// <summary>
    /// Enables rotational twener on the given index, and disables others
    /// </summary>
    /// <param name="index"></param>
    public void EnableRotationalTweenOnIndex(int index)
    {
        // An index outside the array range disables every tween.
        for (int i = 0; i < rotationalTweens.Length; i++)
        {
            if ( i != index)
            {
                rotationalTweens[i].enabled = false;
            }
            else
            {
                rotationalTweens[i].enabled = true;
            }
        }
    }

    /// <summary>
    ///  Enables the tweener on the Given & disables all otehrs, once it's done, it resets itself
    /// </summary>
    /// <param name="index"></param>
    public void EnableRotationalTweenOnIndexAndReset(int index)
    {
        for (int i = 0; i < rotationalTweens.Length; i++)
        {
            if (i != index)
            {
                rotationalTweens[i].enabled = false;
            }
            else
            {
                rotationalTweens[i].enabled = true;
            }
        }
        // The reset runs half a second later regardless of how long the chosen tween lasts.
        StartCoroutine(ResetRotationalTween());
    }

    /// <summary>
    /// After 0.5 seconds, switches back to the first tween, which acts as the resting state; this
    /// needs at least one tween.
    /// </summary>
    IEnumerator ResetRotationalTween()
    {
        Debug.Log("Resetting");
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < rotationalTweens.Length; i++)
        {
            rotationalTweens[i].enabled = false;
        }
        // Element 0 is always the one left enabled, whatever index was chosen.
        rotationalTweens[0].enabled = true;
    }
	/// <summary>
    /// Enables scaling twener on the given index, and disables others
    /// </summary>
    /// <param name="index"></param>
    public void EnableScalingTweenOnIndex(int index)
    {
        for (int i = 0; i < scalingTweens.Length; i++)
        {
            if (i != index)
            {
                scalingTweens[i].enabled = false;
            }
            else
            {
                scalingTweens[i].enabled = true;
            }
        }
    }

    /// <summary>
    ///  Enables the tweener on the Given & disables all otehrs, once it's done, it resets itself
    /// </summary>
    /// <param name="index"></param>
    public void EnableScalingTweenOnIndexAndReset(int index)
    {
        for (int i = 0; i < scalingTweens.Length; i++)
        {
            if (i != index)
            {
                scalingTweens[i].enabled = false;
            }
            else
            {
                scalingTweens[i].enabled = true;
            }
        }
        StartCoroutine(ResetScalingTween());
    }

    /// <summary>
    /// Same as the rotational reset: after 0.5 seconds only the first scaling tween stays enabled.
    /// </summary>
    IEnumerator ResetScalingTween()
    {
        Debug.Log("Resetting");
        yield return new WaitForSeconds(0.5f);
        for (int i = 0; i < scalingTweens.Length; i++)
        {
            scalingTweens[i].enabled = false;
        }
        scalingTweens[0].enabled = true;
    }
}
