// Stand-in for Unity's UI (UnityEngine.UI), which no registry serves: a Text label only holds its text; nothing is drawn.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }
}
