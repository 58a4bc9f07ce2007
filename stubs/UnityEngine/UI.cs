// A stand-in for the Unity engine, not Unity's code: the UI components, the scene manager's
// namespace and the Standard Assets water, as the game's scripts use them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public float fillAmount = 1;
    }

    public class Text : Behaviour
    {
        public string text;
    }

    public class Button : Behaviour { }

    public class Slider : Behaviour
    {
        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) => listeners.Add(call);
            internal void Invoke(float value) => listeners.ForEach(call => call(value));
        }

        public SliderEvent onValueChanged = new SliderEvent();
        float _value;

        // Setting a new value calls the listeners, as moving the slider does.
        public float value
        {
            get => _value;
            set
            {
                if (_value == value) return;
                _value = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scripts name the namespace only; Engine.NewScene loads a scene.
    public static class SceneManager { }
}

namespace UnityStandardAssets.Water
{
    public class Water : MonoBehaviour { }
}
