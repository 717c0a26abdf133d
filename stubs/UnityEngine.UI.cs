// Stand-in for Unity's UI components (namespace UnityEngine.UI): only the values that the scripts
// set and read; nothing is drawn.
using System;

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text = "";
    }

    public class Button : Behaviour {
        public bool interactable = true;
    }

    public class Slider : Behaviour {
        public float value;
    }

    public class Image : Behaviour {
        float fill = 1f;
        public Sprite sprite;

        // Clamped to 0..1, as in Unity.
        public float fillAmount {
            get => fill;
            set => fill = Math.Clamp(value, 0f, 1f);
        }
    }
}
