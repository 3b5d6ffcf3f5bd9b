// Stand-in for NGUI: the widgets (UIWidget, UILabel, UISprite, UITexture) and UIButton.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	// Nothing is laid out here.
	public void ResetAndUpdateAnchors()
	{
	}
}

public class UILabel : UIWidget
{
	public string text = "";
	public Color effectColor;
}

public class UISprite : UIWidget
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

public class UIButton : MonoBehaviour
{
	public Color defaultColor = Color.white;
}
