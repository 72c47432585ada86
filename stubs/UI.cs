// Stand-in for Unity's UI (UnityEngine.UI): the text, image and button state that the game's scripts
// set and a start reads off as the screen; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        public Color color = new Color(1, 1, 1, 1);

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) => color.a = alpha;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;

        /// <summary>What a start wires to the button; Unity's event system would call it on a tap.</summary>
        public Action onClick;

        public Image image => GetComponent<Image>();
    }
}
