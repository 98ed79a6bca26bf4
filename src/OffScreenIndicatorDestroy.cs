/*
 * Removes the off-screen indicator tracking this object's transform when called.
 */
using UnityEngine;


internal class OffScreenIndicatorDestroy : MonoBehaviour {

	public void RemoveIndicator()
    {
        Greyman.OffScreenIndicator.instance.RemoveIndicator(this.transform);
    }

}
