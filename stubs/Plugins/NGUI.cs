// Stand-in for the NGUI widgets (not the real plug-in): they hold the values the scripts give
// them; nothing is drawn.
using UnityEngine;

public class UIWidget : MonoBehaviour {
	public Color color = new Color(1, 1, 1);
	public int depth;
	public int width = 100;
	public int height = 100;

	public void SetDimensions(int w, int h) {
		width = w;
		height = h;
	}
}

public class UILabel : UIWidget {
	public string text = "";
}

public class UISprite : UIWidget {
	public string spriteName;
	public float fillAmount = 1;
}

public class UITexture : UIWidget {
	public Texture mainTexture;
}
