// Stand-in for Unity's UI package (UnityEngine.UI) and its UnityAction delegate: Graphic, Text,
// Image, Button, Toggle, InputField and ScrollRect hold their values; nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public float fillAmount { get; set; } = 1;

        public void SetNativeSize() { }
    }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<UnityAction> listeners = new List<UnityAction>();

            public void AddListener(UnityAction call) { listeners.Add(call); }

            // Runs the listeners, as a click does; an exception is logged, as Unity does.
            public void Invoke()
            {
                foreach (UnityAction call in listeners.ToArray())
                {
                    try { call(); }
                    catch (System.Exception e) { Debug.LogError(e); }
                }
            }
        }
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn { get; set; }
    }

    public class InputField : MonoBehaviour
    {
        public string text { get; set; } = "";
    }

    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content { get; set; }
        public float horizontalNormalizedPosition { get; set; }
    }
}
