/*
 * Sets sortingOrder to order on the Renderers collected once in Awake, from this object alone or
 * from its children too, and reapplies it every frame when IsRealTime is set.
 */
using UnityEngine;

namespace ValsaTor
{
    public class UIOrderLayer : MonoBehaviour
    {
        public int order;
        private Renderer[] renders;

        public bool IncludeChild = true;
        public bool IsRealTime;
        void Awake()
        {
            if (IncludeChild)
            {
                // This includes this object's own Renderers, and the array is fixed after Awake,
                // so Renderers added later are never updated.
                renders = GetComponentsInChildren<Renderer>();
            }
            else
            {
                renders = GetComponents<Renderer>();
            }
            ChangeOrderLayer();
        }

        private void ChangeOrderLayer()
        {
            if (renders == null || renders.Length == 0)
            {
                return;
            }

            for (int i = 0; i < renders.Length; i++)
            {
                renders[i].sortingOrder = order;
            }
        }

        void Update()
        {
            if (!IsRealTime)
            {
                return;
            }
            ChangeOrderLayer();
        }
    }
}
