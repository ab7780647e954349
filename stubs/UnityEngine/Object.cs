// Stand-in for the Unity engine (UnityEngine): Unity does not run here. Plain objects with the
// members the scripts call; scenes are not loaded, so DontDestroyOnLoad has nothing to do.
namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        public static void DontDestroyOnLoad(Object target)
        {
        }
    }
}
