// Stand-in for the Unity engine: UnityEngine.SceneManagement (one scene holding every live root object).
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        /// <summary>The live objects without a parent, in creation/re-rooting order.</summary>
        public GameObject[] GetRootGameObjects() => GameObject.s_Roots.FindAll(g => !g.m_Destroyed).ToArray();
    }

    public class SceneManager
    {
        public static Scene GetActiveScene() => new Scene();
    }
}
