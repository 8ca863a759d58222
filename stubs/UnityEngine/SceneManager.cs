// Stand-in for Unity's scene manager (not the engine): a load takes effect at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadSceneAsync(string sceneName)
        {
            Player.pending = sceneName;
        }
    }
}
