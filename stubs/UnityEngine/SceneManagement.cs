// A plain stand-in for the Unity engine's scene loading (UnityEngine.SceneManagement): no scene is
// built here, the load is only printed.
using System;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Console.WriteLine("LoadScene " + sceneBuildIndex);
        }
    }
}
