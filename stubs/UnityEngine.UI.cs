// Stand-in for the engine's UI module (UnityEngine.UI): the widgets' state that the scripts set
// and read, with no drawing.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }

    public class InputField : MonoBehaviour
    {
        public Text textComponent;
        private string _text = "";

        /// <summary>Setting the text also shows it in textComponent, as the field's label does.</summary>
        public string text
        {
            get { return _text; }
            set
            {
                _text = value;
                if (textComponent)
                    textComponent.text = value;
            }
        }
    }
}
