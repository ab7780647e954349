// Stand-in for the Unity engine (UnityEngine): nothing is drawn here; a renderer only keeps its
// sorting order.
namespace UnityEngine
{
    public class Renderer : Component
    {
        public int sortingOrder;
    }
}
