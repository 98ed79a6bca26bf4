/*
 * Registers the parent object with the off-screen indicator system once, the first time a camera
 * renders it, then removes this component.
 */
using UnityEngine;

public class OffScreenIndicatorTrigger : MonoBehaviour
{

    public int IndicatorID = 0;

    private void OnBecameVisible()
    {
        Debug.Log("*********** ADDDIIINGGGN INDICATOR on:" + transform.parent.name + " *****************");
        if (Greyman.OffScreenIndicator.instance)
        {
            Greyman.OffScreenIndicator.instance.AddIndicator(transform.parent, IndicatorID);
        }
        Destroy(this);
    }
}
