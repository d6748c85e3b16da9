// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events, UnityEngine.EventSystems): plain
// holders of the members the scripts use; events fire their listeners. Own code, not Unity's.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public class UnityEvent
    {
        List<Delegate> posluchaci = new List<Delegate>();
        public void AddListener(UnityAction call) { posluchaci.Add(call); }
        public void Invoke() { foreach (UnityAction a in posluchaci.ToList()) a(); }
    }

    [Serializable]
    public class UnityEvent<T0>
    {
        List<Delegate> posluchaci = new List<Delegate>();
        public void AddListener(UnityAction<T0> call) { posluchaci.Add(call); }
        public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in posluchaci.ToList()) a(arg0); }
    }
}

namespace UnityEngine.EventSystems
{
    public class BaseEventData { public BaseEventData(EventSystem eventSystem) { } }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position, pressPosition;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public interface IEventSystemHandler { }
    public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler : IEventSystemHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IEndDragHandler : IEventSystemHandler { void OnEndDrag(PointerEventData eventData); }

    public class UIBehaviour : MonoBehaviour { }

    public class EventSystem : UIBehaviour
    {
        public static EventSystem current { get; set; }
        GameObject vybrany;
        public GameObject currentSelectedGameObject { get { return vybrany; } }
        /// <summary>
        /// Only stores the object, where Unity also sends deselect and select events to the old and
        /// new selection.
        /// </summary>
        public void SetSelectedGameObject(GameObject selected) { vybrany = selected; }
        void OnEnable() { current = this; }
        void OnDisable() { if (current == this) current = null; }
    }

    public class StandaloneInputModule : UIBehaviour { public bool forceModuleActive; }

    public enum EventTriggerType { PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, BeginDrag, EndDrag }

    public class EventTrigger : MonoBehaviour, IPointerClickHandler, IBeginDragHandler, IEndDragHandler
    {
        [Serializable] public class TriggerEvent : UnityEvent<BaseEventData> { }
        [Serializable] public class Entry { public EventTriggerType eventID; public TriggerEvent callback = new TriggerEvent(); }
        public List<Entry> triggers = new List<Entry>();

        void Proved(EventTriggerType typ, BaseEventData data)
        {
            foreach (Entry e in triggers.Where(t => t.eventID == typ).ToList()) e.callback.Invoke(data);
        }
        public void OnPointerClick(PointerEventData eventData) { Proved(EventTriggerType.PointerClick, eventData); }
        public void OnBeginDrag(PointerEventData eventData) { Proved(EventTriggerType.BeginDrag, eventData); }
        public void OnEndDrag(PointerEventData eventData) { Proved(EventTriggerType.EndDrag, eventData); }
    }
}

namespace UnityEngine
{
    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public class CanvasRenderer : Component
    {
        float alfa = 1f;
        public void SetAlpha(float alpha) { alfa = alpha; }
        public float GetAlpha() { return alfa; }
    }
}

namespace UnityEngine.UI
{
    public class CanvasScaler : UIBehaviour
    {
        public float matchWidthOrHeight;
        public Vector2 referenceResolution = new Vector2(800, 600);
    }

    public class Graphic : UIBehaviour
    {
        public Color color = Color.white;
        /// <summary>The fade ends at once: the alpha goes to the graphic's CanvasRenderer.</summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            CanvasRenderer cr = GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>();
            cr.SetAlpha(alpha);
        }
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
        public Font font;
        public int fontSize = 14;
    }

    public class Image : MaskableGraphic
    {
        public float fillAmount = 1f;
    }

    public class RawImage : MaskableGraphic { public Texture texture; }

    public struct ColorBlock { public Color normalColor, highlightedColor; }
    public struct SpriteState { public Sprite highlightedSprite; }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors = new ColorBlock { normalColor = Color.white, highlightedColor = new Color(0.96f, 0.96f, 0.96f) };
        public SpriteState spriteState;
    }

    public class Button : Selectable, IPointerClickHandler
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void OnPointerClick(PointerEventData eventData)
        {
            // The pointer button is not checked, so any click invokes onClick, while Unity's
            // Button reacts to the left button only.
            if (interactable && isActiveAndEnabled) onClick.Invoke();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        [Serializable] public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool zapnuto;
        public bool isOn
        {
            get { return zapnuto; }
            set { if (zapnuto == value) return; zapnuto = value; onValueChanged.Invoke(value); }
        }
        public void OnPointerClick(PointerEventData eventData)
        {
            if (interactable && isActiveAndEnabled) isOn = !isOn;
        }
    }

    public class Slider : Selectable
    {
        [Serializable] public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        /// <summary>
        /// Setting it does not round the value already held; a later set of value, minValue or
        /// maxValue does. Unity re-applies the current value as soon as wholeNumbers changes.
        /// </summary>
        public bool wholeNumbers;
        float min, max = 1f, hodnota;
        public float minValue { get { return min; } set { min = value; this.value = hodnota; } }
        public float maxValue { get { return max; } set { max = value; this.value = hodnota; } }
        public float value
        {
            get { return hodnota; }
            set
            {
                float v = Mathf.Clamp(value, min, max);
                if (wholeNumbers) v = Mathf.Round(v);
                if (v == hodnota) return;
                hodnota = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    public class ScrollRect : UIBehaviour { }
}
