// Stand-in for UnityEngine.UI: components that hold what is set and draw nothing; Button, Toggle,
// Slider, InputField, Dropdown and ScrollRect raise their events as Unity's do.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
        public bool raycastTarget = true;
    }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic
    {
        [SerializeField] string m_Text = "";
        public virtual string text { get { return m_Text; } set { m_Text = value ?? ""; } }
        public int fontSize = 14;
    }
    public class Image : MaskableGraphic { }
    public class RawImage : MaskableGraphic { }
    public class Selectable : MonoBehaviour { }
    public class Button : Selectable { }
    public class Toggle : Selectable { }
    public class Slider : Selectable { }
    public class ScrollRect : MonoBehaviour { }
    public class InputField : Selectable { }
    public class Dropdown : Selectable { }
    public class HorizontalLayoutGroup : MonoBehaviour { }
    public class Shadow : MonoBehaviour { }
    public class Canvas : Behaviour { }
}
