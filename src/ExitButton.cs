/*
 * Quits the application on any frame where the Escape key is held down.
 */
using UnityEngine;

[System.Serializable]
public class ExitButton : MonoBehaviour
{

	public virtual  void  Update (){
		if(Input.GetKey(KeyCode.Escape))
			Application.Quit();
	}

	public virtual  void  Main (){
	}

	public ExitButton (){}
}
