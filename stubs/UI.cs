// Stand-in for the engine's UI and text packages (UnityEngine.UI, TMPro), not those packages: an
// image and a text that only hold what the scripts set.

namespace UnityEngine.UI
{
    /// <summary>
    /// A UI image, shown or hidden through its GameObject.
    /// </summary>
    public class Image : MonoBehaviour
    {
    }
}

namespace TMPro
{
    /// <summary>
    /// A UI text.
    /// </summary>
    public class TextMeshProUGUI : UnityEngine.MonoBehaviour
    {
        public string text { get; set; }
    }
}
