/*
 * Shows a square info texture two thirds of the screen width on a side; each tap released on it
 * switches it between easing to the screen centre and tucking past the bottom-right corner.
 */
using UnityEngine;

[System.Serializable]
public class infGUI : MonoBehaviour
{
	public GUITexture itexture;
	public bool iclick = true;
	
	public virtual  void  Start (){
		Rect inset = itexture.pixelInset;
		inset.width = Screen.width/1.5f;
		inset.height = Screen.width/1.5f;
		itexture.pixelInset = inset;
	}
	
	public virtual  void  Update (){
		
		if (Input.touchCount == 1){
			if (itexture.HitTest(Input.GetTouch(0).position)){
				if (Input.GetTouch(0).phase == TouchPhase.Ended){
					iclick = !iclick;
				}
			}
		}
		
		Rect inset;
		if (iclick){
			inset = itexture.pixelInset;
			// A Lerp factor of Time.deltaTime * 5 closes that share of the remaining gap each
			// frame, so the panel glides rather than jumps.
			inset.x = Mathf.Lerp(itexture.pixelInset.x, 0 - itexture.pixelInset.width/2, Time.deltaTime*5);
			itexture.pixelInset = inset;
			
			inset = itexture.pixelInset;
			inset.y = Mathf.Lerp(itexture.pixelInset.y, 0 - itexture.pixelInset.height/2, Time.deltaTime*5);
			itexture.pixelInset = inset;
			
		}
		
		if (!iclick){
			inset = itexture.pixelInset;
			// When tucked, only a Screen.height/22 square corner of the panel stays on screen,
			// which still lets the player tap it back.
			inset.x = Mathf.Lerp(itexture.pixelInset.x, Screen.width/2 - Screen.height/22, Time.deltaTime*5);
			itexture.pixelInset = inset;
			
			inset = itexture.pixelInset;
			inset.y = Mathf.Lerp(itexture.pixelInset.y, 0 - Screen.height/2 - itexture.pixelInset.width + Screen.height/22, Time.deltaTime*5);
			itexture.pixelInset = inset;
		}
		
	}

	public virtual  void  Main (){
	}
}
