// Stand-in for Unity's UnityEngine.Events, .UI and .SceneManagement: see UnityEngine.cs.
using System;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        private Action _calls;

        public void AddListener(Action call) => _calls += call;
        public void Invoke() => _calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    public class Slider : Behaviour
    {
        public float minValue;
        public float maxValue = 1;
        private float _value;

        public float value
        {
            get => _value;
            // Clamps as Unity's Slider does, but no onValueChanged event fires here, unlike Unity.
            set => _value = Math.Clamp(value, minValue, maxValue);
        }
    }

    public class Button : Behaviour
    {
        public readonly UnityEvent onClick = new();

        public void Select() => Engine.Selected = this;
    }
}

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single
    }

    public struct Scene
    {
        public string name;
        public int buildIndex;
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene() => new Scene { name = Engine.Scenes[Engine.Scene].Name, buildIndex = Engine.Scene };

        public static void LoadScene(int sceneBuildIndex) => Engine.Next = sceneBuildIndex;

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single) =>
            LoadScene(Engine.Scenes.FindIndex(s => s.Name == sceneName));
    }
}
