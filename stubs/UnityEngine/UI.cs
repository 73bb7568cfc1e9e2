// Stand-in for the Unity engine (UnityEngine.UI): UI value holders.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour { public Color color = Color.white; }

    public class Text : Graphic
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        float fill = 1;
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Slider : Behaviour
    {
        float min, max = 1, val;
        public float minValue { get => min; set { min = value; this.value = val; } }
        public float maxValue { get => max; set { max = value; this.value = val; } }
        /// <summary>
        /// Setting value raises no onValueChanged, unlike Unity's Slider.
        /// </summary>
        public float value { get => val; set => val = Mathf.Clamp(value, min, max); }
    }

    public class InputField : Behaviour { public string text = ""; }
}
