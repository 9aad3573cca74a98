// Stand-in for the Unity engine: UnityEngine.SceneManagement (one scene holding every live root object).
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name => "Main";
        public string path => "Assets/Main.unity";
        public bool isLoaded => true;
        public int buildIndex => 0;
        public bool IsValid() => true;
        public int rootCount => GameObject.s_Roots.FindAll(g => !g.m_Destroyed).Count;

        /// <summary>The live objects without a parent, in creation/re-rooting order.</summary>
        public GameObject[] GetRootGameObjects() => GameObject.s_Roots.FindAll(g => !g.m_Destroyed).ToArray();

        public void GetRootGameObjects(List<GameObject> rootGameObjects)
        {
            rootGameObjects.Clear();
            rootGameObjects.AddRange(GetRootGameObjects());
        }
    }

    public class SceneManager
    {
        public static int sceneCount => 1;
        public static Scene GetActiveScene() => new Scene();
    }
}
