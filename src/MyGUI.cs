using UnityEngine;

public static class MyGUI
{
	public static void DrawRectangle(Rect rect, Color color, float alpha = 0.0f)
	{
		// Makes a new 1x1 texture on every call and destroys it once drawn.
		Texture2D rectTex = new Texture2D(1, 1);
		// The color's own alpha is replaced, so the default alpha of 0 draws nothing visible.
		color.a = alpha;
		rectTex.SetPixel(0, 0, color);
		rectTex.wrapMode = TextureWrapMode.Repeat;
		rectTex.Apply();
		GUI.DrawTexture(rect, rectTex);
		Object.Destroy(rectTex);
	}
}
