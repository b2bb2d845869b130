// Stand-in for Unity UI (UnityEngine.UI): graphics keep their text, colour and fill; buttons their
// interactable flag and target graphic; the canvas scaler its reference resolution. Nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		[SerializeField] private Color m_Color = Color.white;
		private Material renderMaterial;

		public Color color { get { return m_Color; } set { m_Color = value; } }

		public Material materialForRendering { get { return renderMaterial ?? (renderMaterial = new Material()); } }
	}

	public class Text : Graphic
	{
		[SerializeField] private string m_Text = string.Empty;

		public string text { get { return m_Text; } set { m_Text = value; } }
	}

	public class Image : Graphic
	{
		public float fillAmount = 1f;
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
		public Graphic targetGraphic;
	}

	public class CanvasScaler : MonoBehaviour
	{
		public Vector2 referenceResolution = new Vector2(800f, 600f);
	}
}
