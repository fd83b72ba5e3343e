/*
 * Keeps one lazily made navigator. LoadLevel sets isLoading before the scene loads, and a
 * sceneLoaded handler, added once in the private constructor, clears it; any scene load clears it,
 * not only one started here.
 */
using UnityEngine.SceneManagement;

namespace EduUtils.Interface.Navigation
{
    public class Navigator
    {
        private static Navigator _instance;

        /// <summary>
        /// True from LoadLevel until the scene has loaded.
        /// </summary>
        public bool isLoading { get; private set; }

        private Navigator()
        {
            SceneManager.sceneLoaded += (scene, mode) => isLoading = false;
        }

        public static Navigator getInstance()
        {
            return _instance ??= new Navigator();
        }

        public void LoadLevel(string scene)
        {
            isLoading = true;
            SceneManager.LoadScene(scene);
        }
    }
}
