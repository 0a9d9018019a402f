/*
 * Stand-in for Unity's scene management. No scene files exist here: loading a scene records it as
 * the active one and every object stays. An asynchronous load reaches progress 0.9 and is then
 * done over the next frames.
 */
namespace UnityEngine
{
    public class AsyncOperation : YieldInstruction
    {
        readonly SceneManagement.Scene scene;

        internal AsyncOperation(SceneManagement.Scene scene)
        {
            this.scene = scene;
        }

        public float progress { get; private set; }
        public bool isDone { get; private set; }

        internal void Advance()
        {
            if (progress < 0.9f)
            {
                progress = Mathf.Clamp(progress + 0.45f, 0f, 0.9f);
                return;
            }
            progress = 1f;
            isDone = true;
            SceneManagement.SceneManager.active = scene;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static Scene GetActiveScene() => active;
        public static void LoadScene(int sceneBuildIndex) => active = new Scene { name = "", buildIndex = sceneBuildIndex };
        public static void LoadScene(string sceneName) => active = new Scene { name = sceneName, buildIndex = -1 };

        public static AsyncOperation LoadSceneAsync(int sceneBuildIndex)
        {
            var operation = new AsyncOperation(new Scene { name = "", buildIndex = sceneBuildIndex });
            Host.loads.Add(operation);
            return operation;
        }
    }
}
