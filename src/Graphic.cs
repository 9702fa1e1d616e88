/*
 * Static drawing helpers shared by the windows: screen scale factors, digit strings drawn from
 * digit textures, a dimming mask, a spinning texture, and grayscale conversion. Several helpers
 * keep their working state in static fields.
 */
using UnityEngine;

public class Graphic {
	public static int			LEFT = 1;
	public static int			MIDDLE = 2;
	public static int			RIGHT = 3;
	
	public static float			scaleX = 1.0f;
	public static float			scaleY = 1.0f;
	
	/// <summary>
	/// Shared digit buffer: 19 slots, enough for every decimal digit of a long.
	/// </summary>
	private static long[]		number = new long[19];
	private static int[]		n = new int[2];
	
	public static Color 		color = new Color(0,0,0,0);
	private static float		angle = 1;
	
	/// <summary>
	/// Designs are 480 by 800 units, so a 720 by 1280 screen gives scaleX 1.5 and scaleY 1.6.
	/// </summary>
	public static void SetScreenScale() {
		scaleX = Screen.width/480.0f;
		scaleY = Screen.height/800.0f;
		
		Debug.Log("scaleX="+scaleX);
		Debug.Log("scaleY="+scaleY);
		
	}
	
	public static void DrawNumber(long num, float x, float y, float size, int aglie, Texture2D[] tex) {
		if(tex == null) {
			return;
		}		
		int count = 0;
		long temp = num;
		// Digits are stored least significant first. For 305 the buffer holds 5, 0, 3 with count
		// 3, and the loop below draws from the top index down as 3, 0, 5. Values below 10,
		// including 0, take the single-digit branch.
		if(num >= 10) {
			while(num != 0) {
				temp = temp%10;
				num = num/10;
				number[count] = temp;
				temp = num;
				count ++;
			}
		}
		else {
			number[0] = num;
			count = 1;
		}
		float width = tex[0].width*size*scaleX;
		float height = tex[0].height*size*scaleY;
		float X = 0;
		// LEFT starts the string at x, MIDDLE centers it on x, and any other value ends it at x.
		if(aglie == LEFT) {
			X = x;
		}
		else if(aglie == MIDDLE) {
			X = x-count*width/2;	
		}
		else {
			X = x-count*width;	
		}
		
		for(int i=count-1; i>=0; i--) {
			GUI.DrawTexture(new Rect(X, y, width, height), tex[number[i]]);
			X += width;
		}
	}
	
	public static void DrawNumber2(int num, float x, float y, float size, int aglie, Texture2D[] tex) {
		if(tex == null) {
			return;
		}
		int count = 2;
		// Exactly two digits are always drawn, tens then ones: 7 draws 07 and 123 draws 23.
		n[1] = (num/10)%10;
		n[0] = num%10;
		float width = tex[0].width*size*scaleX;
		float height = tex[0].height*size*scaleY;
		float X = 0;
		if(aglie == LEFT) {
			X = x;
		}
		else if(aglie == MIDDLE) {
			X = x-count*width/2;	
		}
		else {
			X = x-count*width;	
		}
		
		for(int i=1; i>=0; i--) {
			GUI.DrawTexture(new Rect(X, y, width, height), tex[n[i]]);
			X += width;
		}
	}
	
	public static void DrawAlpha(Rect rect, float a=-1) {
		if(a == -1) {
			a = 0.7f;
		}
		Graphic.color.a = a;
		// The previous GUI.color is restored afterwards so later drawing is not tinted.
		Color _color = GUI.color;
		GUI.color = Graphic.color;
		GUI.DrawTexture(rect, Resource.maskImg);
		GUI.color = _color;
	}
	
	public static void DrawRotateAni(float x, float y, Texture2D tex) {
		int w = (int)(tex.width*scaleX);
		int h = (int)(tex.height*scaleX);
		int offx = w/2;
		int offy = h/2;
		float _x = 0;
		float _y = 0;
		if(x == -1 || y == -1) {
			_x = (Screen.width - w)/2 + offx;
			_y = (Screen.height - h)/2 + offy;
		}
		else {
			_x = x + offx;
			_y = y + offy;
		}
		// Every caller shares one angle, which advances 10 degrees per second. GUI.matrix is reset
		// to identity because RotateAroundPivot leaves the rotation applied.
		angle += 10*Time.deltaTime;
		if(angle > 360) {
			angle = 0;
		}
		GUIUtility.RotateAroundPivot(angle, new Vector2(_x, _y));
		GUI.DrawTexture(new Rect(_x-offx, _y-offy, w, h), tex);
		GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, Vector3.one);
	}
	
	public static Texture2D Color2Gray(Texture2D tex) {
		Color[] pixels = tex.GetPixels(0, 0, tex.width, tex.height);
		for(int i=0; i<pixels.Length; i++) {
			// Red, green and blue get equal weight. Alpha and the source texture are left
			// unchanged.
			float g = (pixels[i].r+pixels[i].g+pixels[i].b)/3;
			pixels[i].r = g;
			pixels[i].g = g;
			pixels[i].b = g;		
		}
		Texture2D tex1 = new Texture2D(tex.width, tex.height);
		tex1.SetPixels(pixels);
		tex1.Apply();
		pixels = null;
		return tex1;
	}
}
