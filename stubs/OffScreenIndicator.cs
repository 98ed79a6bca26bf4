// Stand-in for Greyman's off-screen indicator library (not the library), written from the game's
// callers: it keeps the targets that have an indicator, with their id. Drawing the arrows is a
// renderer's part and is not rebuilt.
using System.Collections.Generic;
using UnityEngine;

namespace Greyman
{
    public class OffScreenIndicator : MonoBehaviour
    {
        public static OffScreenIndicator instance;
        public readonly Dictionary<Transform, int> indicators = new Dictionary<Transform, int>();

        void Awake()
        {
            instance = this;
        }

        public void AddIndicator(Transform target, int indicatorID)
        {
            indicators[target] = indicatorID;
        }

        public void RemoveIndicator(Transform target)
        {
            indicators.Remove(target);
        }
    }
}
