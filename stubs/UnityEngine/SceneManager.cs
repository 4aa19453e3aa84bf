// Stand-in for the Unity engine (headless): SceneManager, with the scenes the host builds in code (SceneRegistry).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            // The load itself is instant; activation waits for allowSceneActivation at the end of a frame.
            var op = new AsyncOperation { scene = sceneName, progress = 0.9f };
            Engine.loads.Add(op);
            return op;
        }
    }

    public static class SceneRegistry
    {
        static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();

        public static void Register(string name, Action builder) => builders[name] = builder;

        public static void LoadScene(string name)
        {
            if (!builders.TryGetValue(name, out var builder))
                throw new ArgumentException("Scene '" + name + "' is not registered.");
            foreach (var g in Engine.objects.ToArray())
                if (g.transform.parent is null && !g.keep)
                    Engine.DestroyNow(g);
            Engine.Compact();
            // The builder's objects wake together once the whole scene is built, as when the engine loads a scene.
            Engine.loading = true;
            try
            {
                builder();
            }
            finally
            {
                Engine.loading = false;
                var built = Engine.objects.FindAll(g => g.held);
                foreach (var g in built)
                    g.held = false;
                foreach (var g in built)
                    if (g.transform.parent is null && !g.destroyed)
                        Engine.RefreshTree(g);
            }
        }
    }
}
