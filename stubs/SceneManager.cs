// Stand-in for the engine's scene and player loop (UnityEngine.SceneManagement), not the engine
// itself: the host's part of loading a scene and running its frames.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.SceneManagement
{
    /// <summary>
    /// Holds the objects not yet destroyed and runs one frame at a time.
    /// </summary>
    public static class SceneManager
    {
        private static readonly List<GameObject> objects = new List<GameObject>();

        public static IReadOnlyList<GameObject> Objects => objects;

        /// <summary>
        /// Drops the previous scene's objects and contacts, without messages.
        /// </summary>
        public static void NewScene()
        {
            objects.Clear();
            Physics2D.Clear();
        }

        /// <summary>
        /// Sets the frame time, starts each active component not yet started, delivers the
        /// contacts' stay messages, then updates each active component.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (Component component in ActiveComponents().Where(component => !component.started))
            {
                component.started = true;
                component.Receive("Start", null);
            }

            Physics2D.Stay();
            foreach (Component component in ActiveComponents())
            {
                component.Receive("Update", null);
            }
        }

        internal static void Add(GameObject gameObject) => objects.Add(gameObject);

        internal static bool Remove(GameObject gameObject) => objects.Remove(gameObject);

        private static IEnumerable<Component> ActiveComponents() =>
            objects.ToArray().SelectMany(gameObject => gameObject.components.ToArray())
                .Where(component => objects.Contains(component.gameObject) && component.gameObject.activeInHierarchy);
    }
}
