// Stand-in for the engine's UI text (UnityEngine.UI.Text): the example prints what it shows.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color;
    }
}
