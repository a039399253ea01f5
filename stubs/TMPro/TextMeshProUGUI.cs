// Stand-in for the TextMesh Pro text component: it keeps the text and colour that the scripts set.
namespace TMPro
{
	public class TMP_Text : UnityEngine.UI.Graphic
	{
		public string text = "";
	}

	public class TextMeshProUGUI : TMP_Text { }
}
