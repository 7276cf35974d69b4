// Stand-in for the game engine (Unity): scene loading. Scenes are not files here: the host
// registers, per scene name, the code that creates the scene's objects (StandIn.Engine).
using StandIn;

namespace UnityEngine
{
    /// <summary>
    /// A background scene load. Progress stops at 0.9 while allowSceneActivation is false; once it
    /// is set, the scene comes in at the end of the frame.
    /// </summary>
    public class AsyncOperation : YieldInstruction
    {
        internal string m_sceneName;

        public float progress { get; internal set; }

        public bool isDone { get; internal set; }

        public bool allowSceneActivation = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal string m_name;

        public string name
        {
            get { return m_name; }
        }
    }

    public static class SceneManager
    {
        /// <summary>
        /// The load happens at the end of the current frame, as in the engine.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Engine.RequestSceneLoad(sceneName);
        }

        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return Engine.LoadSceneAsync(sceneName);
        }

        public static Scene GetActiveScene()
        {
            return new Scene { m_name = Engine.activeSceneName };
        }
    }
}
