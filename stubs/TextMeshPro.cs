// Stand-in for the TextMesh Pro text component: it keeps its text; nothing is drawn.
namespace TMPro {
	public class TextMeshPro : UnityEngine.MonoBehaviour {
		public string text = "";
	}
}
