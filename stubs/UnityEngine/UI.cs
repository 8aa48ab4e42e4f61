// Plain stand-in for the Unity engine, which cannot run here: the UI widgets and scene loading that
// the game's scripts call. A toggle calls its listeners when isOn changes.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public Color color = Color.black;
        public int fontSize = 14;
    }

    public class ToggleGroup : Behaviour { }

    public struct ColorBlock
    {
        public Color normalColor;
    }

    public class Toggle : Behaviour
    {
        [SerializeField] bool on;
        public ColorBlock colors;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                onValueChanged.listeners.ForEach(l => l(value));
            }
        }

        public class ToggleEvent
        {
            internal readonly List<Action<bool>> listeners = new List<Action<bool>>();
            public void AddListener(Action<bool> call) => listeners.Add(call);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string name) => Engine.pending = name;
        public static void LoadSceneAsync(string name) => LoadScene(name);
    }
}
