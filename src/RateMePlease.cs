/*
 * Counts app launches in PlayerPrefs and, on the launch whose count equals runAppValue, arms a
 * rating prompt made of a message and three buttons. Start reads show from "Show" before storing
 * the new decision, so the prompt appears on the launch after the one that reached the count.
 * Update lays out and enables the four textures while show is set.
 */
using UnityEngine;

[System.Serializable]
public class RateMePlease : MonoBehaviour
{
		public GUITexture generalMessage;
		public GUITexture yes;
		public GUITexture no;
		public GUITexture never;

		public int keyValue;
		public int runAppValue;

		public bool Delete;

		public bool show;
		public bool denied;

		public virtual  void  Start (){
				
				// Delete first wipes every stored preference, which resets both the counter and
				// the flag.
				if(Delete)
						PlayerPrefs.DeleteAll();
		
				if(PlayerPrefs.GetInt("Show") == 1)
						show = true;
				else show = false;

				if(PlayerPrefs.HasKey("runValue")){
		  
				print("Key exist");
				keyValue = PlayerPrefs.GetInt("runValue") + 1;
				PlayerPrefs.SetInt("runValue", keyValue);

				}
				else{
						print("Key does not exist!");
						PlayerPrefs.SetInt("runValue", 1);
						keyValue = PlayerPrefs.GetInt("runValue");
				}
		
				// Reaching runAppValue resets the counter to 0, so with runAppValue 5 the prompt
				// is armed on every fifth launch.
				if(keyValue == runAppValue){
						PlayerPrefs.SetInt("Show", 1);
						keyValue = 0;
						PlayerPrefs.SetInt("runValue", keyValue);
				}
				else
						PlayerPrefs.SetInt("Show", 0);
		}
		
		public virtual  void  Update (){
		
				// The message is placed one message height above the screen bottom, and each
				// button's y is the previous element's y plus the button's own height, which
				// stacks them upward.
				if(show){
						Rect messageInset = generalMessage.pixelInset;
						messageInset.x = 0 - Screen.width/2;
						generalMessage.pixelInset = messageInset;
						Rect yesInset = yes.pixelInset;
						yesInset.x = 0 - Screen.width/2;
						yes.pixelInset = yesInset;
						Rect noInset = no.pixelInset;
						noInset.x = 0 - Screen.width/2;
						no.pixelInset = noInset;
						Rect neverInset = never.pixelInset;
						neverInset.x = 0 - Screen.width/2;
						never.pixelInset = neverInset;
			
						messageInset = generalMessage.pixelInset;
						messageInset.y = 0 - Screen.height/2 + generalMessage.pixelInset.height;
						generalMessage.pixelInset = messageInset;
						yesInset = yes.pixelInset;
						yesInset.y = generalMessage.pixelInset.y + yes.pixelInset.height;
						yes.pixelInset = yesInset;
						noInset = no.pixelInset;
						noInset.y = yes.pixelInset.y + no.pixelInset.height;
						no.pixelInset = noInset;
						neverInset = never.pixelInset;
						neverInset.y = no.pixelInset.y + never.pixelInset.height;
						never.pixelInset = neverInset;
			
						generalMessage.enabled = true;
						yes.enabled = true;
						no.enabled = true;
						never.enabled = true;
				}
		}

		public virtual  void  Main (){
		}

		public RateMePlease (){}
}
