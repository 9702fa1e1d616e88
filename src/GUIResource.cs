/*
 * Reads a binary layout from Resources under Layout/: a size, id-keyed rectangles, and id-keyed
 * textures loaded from Image/. Rectangles are stored already multiplied by the scale factors,
 * which stay 1 unless auto is set. The origin is centered, scaled or left at zero. Replace shifts
 * every rectangle afterwards, and Free or Free2 drop the collections.
 */
using UnityEngine;
using System.Collections.Generic;

public class GUIResource {
	public Dictionary<int, Rect>		rects;
	public Dictionary<int, Texture2D>	images;
	public Texture2D[]					images2;
	public bool[]						freeFlag;
	public int width;
	public int height;
	public float ox;
	public float oy;
	public float scale_x = 1;
	public float scale_y = 1;
	
	public GUIResource(string file, bool auto, int x, int y) {
		Load(file, auto, x, y);
	}
	
	private void Load(string file, bool auto, int ox, int oy) {
		Debug.Log("GUIresource="+file);
		ReadFile rf = new ReadFile("Layout/"+file, true);
		rf.Process();
		width = rf.GetInt();
		height = rf.GetInt();
		// The read order must match the file: width, height, rect count and rects, then image
		// count and images.
		int rectsCount = rf.GetShort(); 
		rects = new Dictionary<int, Rect>();
		if(auto) {
			// Both arguments are ints, so the int overload runs and both factors become
			// Screen.width / 480. A 720-wide screen gives 1.5, which turns a 320-wide layout into
			// 480.
			Scale(Screen.width, Screen.width);
			width = (int)(width*scale_x);
			height = (int)(height*scale_y);
		}
		
		// A -1 in either coordinate centers the layout using integer division. Both zero leaves
		// the origin at 0, and any other pair is scaled.
		if(ox == -1 || oy == -1) {
			this.ox = (Screen.width-width)/2;
			this.oy = (Screen.height-height)/2;
		}
		else if(ox != 0 || oy != 0) {
			this.ox = ox*scale_x;
			this.oy = oy*scale_y;
		}
		
		for(int i=0; i<rectsCount; i++) {
			int id = rf.GetInt();
			int x = rf.GetInt();
			int y = rf.GetInt();
			int w = rf.GetInt();
			int h = rf.GetInt();
			rects[id] = new Rect(x*scale_x, y*scale_y, w*scale_x, h*scale_y);
		}
		
		int imagesCount = rf.GetShort();
		images = new Dictionary<int, Texture2D>();
		images2 = new Texture2D[imagesCount];
		freeFlag = new bool[imagesCount];
		for(int i=0; i<imagesCount; i++) {
			int id = rf.GetInt();
			string file1 = rf.GetString();
			images2[i] = Resources.Load("Image/" + file1, typeof(Texture2D)) as Texture2D;
			images[id] = images2[i];
		}	
		rf.Close();
		rf = null;
	}
	
	public void Scale(float x, float y) {
		scale_x = x;
		scale_y = y;
		Action();
	}
	
	// render scale
	public void Scale(int screenw, int screenh) {
		scale_x = (float)(screenw)/480;
		scale_y = (float)(screenh)/480;
	}
	
	public void GetScale(out float x, out float y) {
		x = scale_x;
		y = scale_y;
	}
	
	private void Action() {
		
	}
	
	public void Replace(bool ok, float x, float y) {
		Debug.Log("Replace");
		Debug.Log("x="+x);
		Debug.Log("y="+y);
		float scale_x = 0;
		float scale_y = 0;
		if(ok) {
			scale_x = this.scale_x;
			scale_y = this.scale_y;
		}
		else {
			scale_x = 1;
			scale_y = 1;
		}
		// Keys are copied first because writing to the dictionary inside a foreach over its Keys
		// invalidates the enumerator. Rect is a struct, so the moved copy must be stored back.
		int[] names = new int[rects.Count];
		int k = 0;
		foreach(int i in rects.Keys) {
			names[k++] = i;
		}
		for(int j=0; j<names.Length; j++) {
			Rect rect = rects[names[j]];
  			rect.x += x*scale_x;
			rect.y += y*scale_y;
			rects[names[j]] = new Rect(rect.x, rect.y, rect.width, rect.height);
		}
	}
	
	public void Free() {
		for(int i=0; i<images2.Length; i++) {
			// Only images flagged in freeFlag are unloaded. Free2 nulls the same entries without
			// unloading them.
			if(freeFlag[i]) {
				Resources.UnloadAsset(images2[i]);
				images2[i] = null;
			}
		}
		images2 = null;
		images.Clear();
		images = null;
		rects.Clear();
	}
	
	public void Free2() {
		for(int i=0; i<images2.Length; i++) {
			if(freeFlag[i]) {
				images2[i] = null;
			}
		}
		images2 = null;
		images.Clear();
		images = null;
		rects.Clear();
	}
}
