// Stand-in for TextMesh Pro's UI text (TMPro): it keeps its text.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text = "";
    }
}
