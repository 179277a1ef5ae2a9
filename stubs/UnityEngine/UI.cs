// Stand-in for the Unity engine: UnityEngine.UI components that hold their values, UnityEvents, and the Animator.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// UnityEvents call a copy of their listener list, and the UI components only hold the values
    /// set on them.
    /// </summary>
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { gameObject.UpgradeTransform(); return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        public string text = "";
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
        public void SetNativeSize() { if (texture != null) rectTransform.sizeDelta = new Vector2(texture.width, texture.height); }
    }

    public struct ColorBlock
    {
        public Color normalColor, disabledColor;
        public static ColorBlock defaultColorBlock
        {
            get { return new ColorBlock { normalColor = new Color32(255, 255, 255, 255), disabledColor = new Color32(200, 200, 200, 128) }; }
        }
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public enum Transition { ColorTint = 1, SpriteSwap }
        /// <summary>
        /// Unity tints targetGraphic when the state changes. This stub stores the transition but
        /// never applies a tint.
        /// </summary>
        public Transition transition = Transition.ColorTint;
        public Graphic targetGraphic;
        public bool interactable = true;
        public Image image { get { return targetGraphic as Image; } }
        public bool IsInteractable() { return interactable && isActiveAndEnabled; }
        /// <summary>
        /// Unity makes the object the EventSystem's selection here. In this stub the body is empty.
        /// </summary>
        public void Select() { }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : Selectable
    {
        public UnityEvent<bool> onValueChanged = new UnityEvent<bool>();
        bool m_IsOn = true;
        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value) return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }

    public class InputField : Selectable
    {
        public UnityEvent<string> onEndEdit = new UnityEvent<string>();
        public string text = "";
    }

    public class Outline : EventSystems.UIBehaviour
    {
        public Color effectColor = new Color(0f, 0f, 0f, 0.5f);
    }
}

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        // Not a Unity member: the state last played (null until Play), for the host and tests.
        public string currentState { get; private set; }

        public void Play(string stateName) { currentState = stateName; }
        public void SetBool(string name, bool value) { bools[name] = value; }
    }
}
