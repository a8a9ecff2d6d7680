// Stand-in for NGUI's widgets and panel (UIWidget, UISprite, UILabel, UITexture, UIPanel): components holding size, colour, text and texture, with world corners from their transform.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int width = 100;
	public int height = 100;
	public Color color = new Color(1f, 1f, 1f);
	// Corners bottom-left, top-left, top-right, bottom-right of a widget pivoted at its centre.
	public Vector3[] worldCorners
	{
		get
		{
			float x = width * 0.5f, y = height * 0.5f;
			return new[] { transform.TransformPoint(new Vector3(-x, -y)), transform.TransformPoint(new Vector3(-x, y)), transform.TransformPoint(new Vector3(x, y)), transform.TransformPoint(new Vector3(x, -y)) };
		}
	}
	public Vector3 worldCenter { get { return transform.TransformPoint(Vector3.zero); } }
}

public class UISprite : UIWidget { }

public class UILabel : UIWidget
{
	public string text = "";
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIPanel : MonoBehaviour { }
