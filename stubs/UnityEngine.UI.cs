// Stand-in for the Unity engine: its UI and scene loading, as the game's scripts call them.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }

    public class Image : Component { }

    public class Button : Component
    {
        public readonly ButtonClickedEvent onClick = new();

        public class ButtonClickedEvent
        {
            event Action clicked;
            public void AddListener(Action call) => clicked += call;
            public void Invoke() => clicked?.Invoke();
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host's builder of each scene, by name.
        public static readonly Dictionary<string, Action> builders = new();
        internal static string loading;

        // The scene is built at the end of the frame.
        public static void LoadScene(string sceneName) => loading = sceneName;
    }
}
