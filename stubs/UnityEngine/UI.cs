// Stand-in for UnityEngine.UI: components that hold what is set and draw nothing; Button, Slider,
// InputField and Dropdown raise their events as Unity's do.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public Material material = new Material();
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize = 14;
    }
    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float m_FillAmount = 1f;
        public float fillAmount { get { return m_FillAmount; } set { m_FillAmount = Mathf.Clamp01(value); } }
    }
    public class RawImage : MaskableGraphic { public Texture texture; }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        Image m_Image;
        /// <summary>The target graphic; by default the Image on the same object.</summary>
        public Image image { get { if (m_Image == null) m_Image = GetComponent<Image>(); return m_Image; } set { m_Image = value; } }
    }
    /// <summary>
    /// OnPointerClick ignores eventData, so any call clicks; Unity's handler acts only on the left
    /// button.
    /// </summary>
    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        /// <summary>A tap: an interactable, active button invokes onClick.</summary>
        public void OnPointerClick(EventSystems.PointerEventData eventData = null) { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }
    public class Slider : Selectable
    {
        public class SliderEvent : UnityEvent<float> { }
        public SliderEvent onValueChanged = new SliderEvent();
        float m_Value, m_MinValue, m_MaxValue = 1f;
        public float minValue { get { return m_MinValue; } set { m_MinValue = value; Set(m_Value); } }
        public float maxValue { get { return m_MaxValue; } set { m_MaxValue = value; Set(m_Value); } }
        public float value { get { return m_Value; } set { Set(value); } }
        void Set(float v)
        {
            v = Mathf.Clamp(v, m_MinValue, m_MaxValue);
            if (v == m_Value) return;
            m_Value = v;
            onValueChanged.Invoke(v);
        }
    }
    public class InputField : Selectable
    {
        public class OnChangeEvent : UnityEvent<string> { }
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        string m_Text = "";
        public string text
        {
            get { return m_Text; }
            set { value = value ?? ""; if (value == m_Text) return; m_Text = value; onValueChanged.Invoke(value); }
        }
    }
    public class Dropdown : Selectable
    {
        public class OptionData { public string text; public OptionData(string text) { this.text = text; } }
        public class DropdownEvent : UnityEvent<int> { }
        public DropdownEvent onValueChanged = new DropdownEvent();
        public List<OptionData> options = new List<OptionData>();
        int m_Value;
        public int value
        {
            get { return m_Value; }
            set { if (options.Count == 0) return; value = Mathf.Clamp(value, 0, options.Count - 1); if (value == m_Value) return; m_Value = value; onValueChanged.Invoke(value); }
        }
        public void AddOptions(List<string> names) { foreach (string n in names) options.Add(new OptionData(n)); }
        public void ClearOptions() { options.Clear(); m_Value = 0; }
    }
    public class ScrollRect : MonoBehaviour
    {
        RectTransform m_Content;
        /// <summary>What the scene assigned; when nothing was, a child made on first use.</summary>
        public RectTransform content
        {
            // Unity returns null here when nothing was assigned, instead of making a child.
            get { if (m_Content == null) { m_Content = (RectTransform)new GameObject("Content").transform; m_Content.SetParent(transform, false); } return m_Content; }
            set { m_Content = value; }
        }
        public bool horizontal = true, vertical = true;
    }
    public class HorizontalLayoutGroup : MonoBehaviour { public float spacing; }
    public sealed class Canvas : Behaviour { public float scaleFactor = 1f; }
}
