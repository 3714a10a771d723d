/*
 * Sizes the background GUI texture to fill the screen at start, using negative half-screen offsets
 * to centre it.
 */
using UnityEngine;

[System.Serializable]
public class BackgroungGUI : MonoBehaviour
{
	public GUITexture background;

	public virtual  void  Start (){
		Rect inset = background.pixelInset;
		inset.width = Screen.width;
		inset.height = Screen.height;
		inset.x = 0 - Screen.width/2;
		inset.y = 0 - Screen.height/2;
		background.pixelInset = inset;
	}

	public virtual  void  Main (){
	}

	public BackgroungGUI (){}
}
