/*
 * Builds a scrolling vertical list of full-width item banners under a logo; tapping a banner
 * slides its sound rows out, and tapping a sound row plays its clip. Start spawns the banners and
 * sound rows from the prefabs and stacks them. Each frame, Update then runs drag scrolling,
 * spring-back after release, item taps, sound taps and the expand or collapse animation, in that
 * order. The public fields i, j and m are shared loop counters, and some code after a loop reads
 * their final values. Drags and taps are ignored while itemClickMove or itemClickMoveBack is set.
 */
using System;
using UnityEngine;


[System.Serializable]
public class ItemsTableGUI : MonoBehaviour
{
	/// <summary>
	/// The inspector arrays of size 100 cap the list. Textures are counted as non-null entries and
	/// then indexed from 0, so they must sit at the front with no gaps.
	/// </summary>
	public Texture[] itemTexture = new Texture[100];
	
	public Color colorStart;
	public Color colorTouch;
	
	public Texture[] soundTexture = new Texture[100];
	
	/// <summary>
	/// Links each sound row to a 1-based item number, so a value of 3 ties sound i to items[2].
	/// </summary>
	public int[] soundsItemNum = new int[100];
	/// <summary>
	/// Holds the indices of the sound rows that belong to the item last tapped; only the first
	/// pickSoundsNum entries are current.
	/// </summary>
	public int[] clickedSoundNums = new int[100];
	
	public AudioClip[] audioSounds = new AudioClip[100];
	
	public GUITexture logo;
	public GameObject itemGUIGO;
	public GameObject soundGUIGO;

	/// <summary>
	/// These hold the last valid index, not the count: Start counts the non-null textures and
	/// subtracts one, so five item textures give 4 and loops run while the index is &lt;= this
	/// value.
	/// </summary>
	public int itemsTextureLength;
	public int soundsTextureLength;
	public int soundsItemNumLength;
	public int itemsStepPlace;

	public int pickSoundsNum;
	public int j, m;
	
	public  GameObject[] items = new GameObject[100];
	public  GameObject[] sounds = new GameObject[100];
	
	/// <summary>
	/// Set on a tap so that clickedSoundNums is rebuilt for itemClickNum in the same frame, before
	/// the expand or collapse step reads it.
	/// </summary>
	public bool itemClickFind;
	/// <summary>
	/// True while the tapped item's sound rows slide out (itemClickMove) or back in
	/// (itemClickMoveBack); either one blocks drags, spring-back and taps.
	/// </summary>
	public bool itemClickMove;
	public bool itemClickMoveBack;
	
	/// <summary>
	/// Set while the finger is on a tappable banner, so the sound-tap check does not also act on
	/// the same touch.
	/// </summary>
	public bool itemTouched;
	
	public int itemClickNum = -1;

	public int i;

	private Vector2 startPosition;
	private Vector2 movedPosition;

	/// <summary>
	/// moveBool becomes true once the finger has moved 20 px vertically from where it started,
	/// which marks a drag rather than a tap. touchBool stays true from touch start to touch end and
	/// holds off spring-back for that time.
	/// </summary>
	public bool moveBool;
	public bool touchBool;
	public bool ItemsOnPlace;
	/// <summary>
	/// These make the expand and collapse steps compute their target positions only on the first
	/// frame of each animation.
	/// </summary>
	public bool Once = true;
	public bool OnceBack = true;
	
	/// <summary>
	/// startItem0Y is the first banner's rest y, taken after stacking in Start; drags and
	/// spring-back are bounded against it.
	/// </summary>
	public float startItem0Y;
	public float startItemNY;

	/// <summary>
	/// Row positions saved when the touch begins, so each drag frame sets a row to its start y
	/// minus the total finger offset instead of adding up per-frame deltas.
	/// </summary>
	public float[] startPositionY = new float[100];
	public float[] startPositionSoundsY = new float[100];
	
	/// <summary>
	/// Target y values for the current expand or collapse animation.
	/// </summary>
	public float[] movedPositionItems = new float[100];
	public float[] movedPositionSounds = new float[100];
	public float[] movedPositionClickedSounds = new float[100];
	
	
	/// <summary>
	/// Expanded state for each item, so a second tap on the same banner collapses it.
	/// </summary>
	public bool[] itemClickedBool = new bool[100];

	/// <summary>
	/// Rect is a struct, so the inset is copied, changed and assigned back; assigning
	/// texture.pixelInset.y directly would not compile.
	/// </summary>
	private static void SetInsetY(GUITexture texture, float y){
		Rect inset = texture.pixelInset;
		inset.y = y;
		texture.pixelInset = inset;
	}

	private static void SetAlpha(GUITexture texture, float alpha){
		Color color = texture.color;
		color.a = alpha;
		texture.color = color;
	}
	
	public virtual  void  Start (){
		// The logo spans the full width, is width/5 tall and has its top edge at the screen top.
		Rect logoInset = logo.guiTexture.pixelInset;
		logoInset.width = Screen.width;
		logo.guiTexture.pixelInset = logoInset;
		logoInset = logo.pixelInset;
		logoInset.height = Screen.width/5;
		logoInset.y = 0 + Screen.height/2 - logoInset.height;
		logoInset.x = 0 - Screen.width/2;
		logo.pixelInset = logoInset;
		
		//items
		for (i = 0; i <= itemTexture.Length - 1; i++)
			if (itemTexture[i])
				itemsTextureLength += 1;
		itemsTextureLength -= 1;
		
		//sounds
		for (i = 0; i <= soundTexture.Length - 1; i++)
			if (soundTexture[i])
				soundsTextureLength += 1;
		soundsTextureLength -= 1;
		
		for (i = 0; i <= soundsItemNum.Length - 1; i++)
			if (soundsItemNum[i] != 0)
				soundsItemNumLength += 1;
		
		//items
		float topSpace = Screen.height/10;
		// Every banner starts in the same top slot, topSpace below the screen top; on a 1080x1920
		// screen that gives y = 960 - 192 - 216 = 552.
		for (i = 0; i <= itemsTextureLength; i++){
			// Banners are spawned at the viewport centre with z 0.5, above the sound rows at z
			// 0.3, so a collapsed sound row stays hidden behind its banner.
			items[i] = (GameObject)Instantiate(itemGUIGO, new Vector3(0.5f, 0.5f, 0.5f), Quaternion.identity);
			items[i].guiTexture.texture = itemTexture[i];
			Rect itemInset = items[i].guiTexture.pixelInset;
			itemInset.width = Screen.width;
			itemInset.height = Screen.width/5;
			itemInset.x = 0 - Screen.width/2;
			itemInset.y = 0 + Screen.height/2 - topSpace - itemInset.height;
			items[i].guiTexture.pixelInset = itemInset;
		}
		
		//items
		for (i = 0; i <= itemsTextureLength; i++){
			// Stacks the banners by moving item i down by i banner heights, so with 216 px banners
			// item 2 sits at 552 - 432 = 120.
			SetInsetY(items[i].guiTexture, items[i].guiTexture.pixelInset.y - items[i].guiTexture.pixelInset.height*i);
		}
		
		//Gui sounds
		for (i = 0; i <= soundsTextureLength; i++){
			// Sound rows start fully transparent and one eighth of the width tall, and each gets
			// the clip with the same index.
			sounds[i] = (GameObject)Instantiate(soundGUIGO, new Vector3(0.5f, 0.5f, 0.3f), Quaternion.identity);
			sounds[i].guiTexture.texture = soundTexture[i];
			SetAlpha(sounds[i].guiTexture, 0);

			Rect soundInset = sounds[i].guiTexture.pixelInset;
			soundInset.width = Screen.width;
			soundInset.height = Screen.width/8;
			sounds[i].audio.clip = audioSounds[i];
			
			soundInset.x = 0 - Screen.width/2;
			sounds[i].guiTexture.pixelInset = soundInset;
		}
		
		//sounds
		for (i = 0; i <= soundsTextureLength; i++){
			// Each sound row starts at the y of the banner it maps to, hidden behind it until that
			// banner expands.
			SetInsetY(sounds[i].guiTexture, items[soundsItemNum[i]-1].guiTexture.pixelInset.y);
		}
		
		startItem0Y = items[0].guiTexture.pixelInset.y;
		// Lower scroll limit: the list stops with the last banner's bottom edge one banner height
		// above the screen bottom.
		startItemNY = 0 - Screen.height/2 + items[0].guiTexture.pixelInset.height;

	}

	public virtual  void  Update (){
		
		if(Input.touchCount == 1)
		{
			//Finger is pressed
			if (Input.GetTouch(0).phase == TouchPhase.Began)
			{
				touchBool = true;
				moveBool = false;
				startPosition = Input.GetTouch(0).position;

				for(m = 0; m <= itemsTextureLength; m++)
					startPositionY[m] = items[m].guiTexture.pixelInset.y;


				for(m = 0; m <= soundsTextureLength; m++)
					startPositionSoundsY[m] = sounds[m].guiTexture.pixelInset.y;
			}
			
			//Finger is moved around
			if (Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				movedPosition = Input.GetTouch(0).position;
				
				
				if (Mathf.Abs(startPosition.y - movedPosition.y) >= 20) moveBool = true;

				if (moveBool){

					//up
					if (startPosition.y < movedPosition.y){
						// Moving the finger above its start point scrolls the list up. The move is
						// refused once the last banner is more than 50 px above startItemNY, or
						// while an animation runs. Direction is judged against the touch start,
						// not the previous frame.
						if (items[itemsTextureLength].guiTexture.pixelInset.y > startItemNY + 50 || itemClickMoveBack || itemClickMove){}
						else{
							// Banners and sound rows move by the same offset, which keeps each
							// sound row lined up with its banner.
							for(m = 0; m <= soundsTextureLength; m++)
								SetInsetY(sounds[m].guiTexture, startPositionSoundsY[m] - (startPosition.y - movedPosition.y));
							
							for(m = 0; m <= itemsTextureLength; m++)
								SetInsetY(items[m].guiTexture, startPositionY[m] - (startPosition.y - movedPosition.y));
						}
					}
					
					//down
					if (startPosition.y > movedPosition.y){
						
						// Dragging down is refused in the same way once the first banner is more
						// than 50 px below startItem0Y.
						if (items[0].guiTexture.pixelInset.y < startItem0Y - 50 || itemClickMoveBack || itemClickMove){}
						else{
							for(m = 0; m <= itemsTextureLength; m++)
								SetInsetY(items[m].guiTexture, startPositionY[m] - (startPosition.y - movedPosition.y));
							
							for(m = 0; m <= soundsTextureLength; m++)
								SetInsetY(sounds[m].guiTexture, startPositionSoundsY[m] - (startPosition.y - movedPosition.y));
						}
					}
				}
			}
			
			//Finger is lifted
			if (Input.GetTouch(0).phase == TouchPhase.Ended)
				touchBool = false;
		}
		
		
		//back up
		if (!touchBool){
			// After release, everything climbs 10 px per frame while the first banner is at or
			// below startItem0Y. This step is per frame and is not scaled by Time.deltaTime.
			if (items[0].guiTexture.pixelInset.y > startItem0Y  || itemClickMoveBack || itemClickMove){}
			else{
				for(i = 0; i <= itemsTextureLength; i++){
					SetInsetY(items[i].guiTexture, items[i].guiTexture.pixelInset.y + 10);
				}
					
				for(i = 0; i <= soundsTextureLength; i++){
					SetInsetY(sounds[i].guiTexture, sounds[i].guiTexture.pixelInset.y + 10);
				}
			}
		}
		
		//back down
		if (!touchBool){

			// Everything drops 10 px per frame while the last banner is at or above startItemNY;
			// when this and the climb above both apply in one frame, they cancel out.
			if (items[itemsTextureLength].guiTexture.pixelInset.y < startItemNY || itemClickMoveBack || itemClickMove){}
			else{
				for(i = 0; i <= itemsTextureLength; i++){
					SetInsetY(items[i].guiTexture, items[i].guiTexture.pixelInset.y - 10);
				}
				
				for(i = 0; i <= soundsTextureLength; i++){
					SetInsetY(sounds[i].guiTexture, sounds[i].guiTexture.pixelInset.y - 10);
				}
				
			}
		}
		

		//Items pressed
		if (Input.touchCount == 1 && !itemClickMoveBack && !itemClickMove){
			// Array.IndexOf searches only the first soundsTextureLength + 1 mappings for i + 1,
			// the 1-based number of banner i.
			for(i = 0; i <= itemsTextureLength; i++){
				// Only items that own at least one sound are tappable.
				if (items[i].guiTexture.HitTest(Input.GetTouch(0).position) && Array.IndexOf(soundsItemNum, i + 1, 0, soundsTextureLength + 1) >= 0){
					itemTouched = true;
					items[i].guiTexture.color = colorTouch;
					if (Input.GetTouch(0).phase == TouchPhase.Ended){
						itemTouched = false;
						// A released drag does not count as a tap; it only clears moveBool.
						if (moveBool == false){
							items[i].guiTexture.color = colorStart;
							// An expanded item starts collapsing, otherwise it starts expanding;
							// both raise itemClickFind so the sound lookup runs later in this same
							// frame.
							if (itemClickedBool[i])
							{
								itemClickMoveBack = true;
								itemClickedBool[i] = false;
								OnceBack = true;
								
								itemClickFind = true;
								itemClickNum = i;
								
							}else if (itemClickedBool[i] == false){
								itemClickFind = true;
								itemClickMove = true;
								itemClickedBool[i] = true;
								Once = true;
								itemClickNum = i;
							}
						}else moveBool = false;
					}
				}
			}
		}else if (Input.touchCount == 0)
			for(int k = 0; k <= itemsTextureLength; k++)
				items[k].guiTexture.color = colorStart;
		
		//sounds pressed
		if (Input.touchCount == 1 && !itemClickMoveBack && !itemClickMove && !itemTouched)
			for (int v = 0; v <= soundsTextureLength; v++)
				if (sounds[v].guiTexture.HitTest(Input.GetTouch(0).position)){
					//scale up
					if(Input.GetTouch(0).phase == TouchPhase.Began)
						SetAlpha(sounds[v].guiTexture, 0.3f);
					
					//click
					if(Input.GetTouch(0).phase == TouchPhase.Ended)
						if (sounds[v].guiTexture.color.a == 0.3f){
							// A release counts as a tap only while the row's alpha is exactly 0.3,
							// the value set when a press begins on this row and undone by a drag.
							SetAlpha(sounds[v].guiTexture, 1);
							
							// Stopping every row before playing means at most one row plays at a
							// time; tapping the row that is playing stops it instead.
							if (!sounds[v].audio.isPlaying){
								for (int k = 0; k <= soundsTextureLength; k++)
									sounds[k].audio.Stop();
								
								sounds[v].audio.Play();
							}
							else sounds[v].audio.Stop();
						}
					
					//scale down
					if(Input.GetTouch(0).phase == TouchPhase.Moved)
						if (moveBool)
							SetAlpha(sounds[v].guiTexture, 1);
				}
		
		//item click find set
		if(itemClickFind){
			// Collects, in sound order, the sounds that map to itemClickNum: with soundsItemNum
			// {1, 1, 2} and itemClickNum 0 this gives clickedSoundNums {0, 1} and pickSoundsNum 2.
			j = 0;
			for (i = 0; i <= soundsTextureLength; i++)
				if (soundsItemNum[i]-1 == itemClickNum) clickedSoundNums[j++] = i;
			pickSoundsNum = j;
			j--;
			
			itemClickFind = false;
		}
		
		//items click move
		if (itemClickMove){

			// The j-th picked sound gets a target j + 1 row heights below where it is now. Item
			// and sound targets are overwritten on each pass, so the last pass sets them, a drop
			// of pickSoundsNum row heights. With 135 px rows and two sounds, the picked rows go
			// 135 and 270 px down and the later rows 270 px down.
			if (Once){
				for (j = 0; j <= pickSoundsNum-1; j++){
					for (i = 0; i <= soundsTextureLength; i++)
						if (i == clickedSoundNums[j])
							movedPositionClickedSounds[j] = sounds[i].guiTexture.pixelInset.y - sounds[0].guiTexture.pixelInset.height * (j + 1);
					for (i = 0; i <= itemsTextureLength; i++)
						movedPositionItems[i] = items[i].guiTexture.pixelInset.y - sounds[0].guiTexture.pixelInset.height * (j + 1);
					for (i = 0; i <= soundsTextureLength; i++)
						movedPositionSounds[i] = sounds[i].guiTexture.pixelInset.y - sounds[0].guiTexture.pixelInset.height * (j + 1);
				}
				
				Once = false;
			}
			
			for(j = 0; j <= pickSoundsNum-1; j++){
				for (i = 0; i <= soundsTextureLength; i++){
					if (i == clickedSoundNums[j]){
						// A Lerp factor of Time.deltaTime * 15 covers about a quarter of the
						// remaining gap per frame at 60 fps, so rows ease into place.
						SetInsetY(sounds[i].guiTexture, Mathf.Lerp(sounds[i].guiTexture.pixelInset.y, movedPositionClickedSounds[j], Time.deltaTime*15));
						
						SetAlpha(sounds[i].guiTexture, 1);
					}
				}
			}
			
			// Only the banners below the tapped one move down to make room.
			for(i = 0; i <= itemsTextureLength; i++){
				if (i > itemClickNum){
					SetInsetY(items[i].guiTexture, Mathf.Lerp(items[i].guiTexture.pixelInset.y, movedPositionItems[i], Time.deltaTime*15));
				}
			}
			
			for(i = 0; i <= soundsTextureLength; i++){
				// The loop above leaves j at pickSoundsNum, so clickedSoundNums[j - 1] is the
				// tapped item's last sound. Rows after it shift, which depends on sounds being
				// listed in item order.
				if (i > clickedSoundNums[j - 1]){
					SetInsetY(sounds[i].guiTexture, Mathf.Lerp(sounds[i].guiTexture.pixelInset.y, movedPositionSounds[i], Time.deltaTime*15));
				}
			}
			// After the loop i is soundsTextureLength + 1, so this checks the last sound row; the
			// animation ends once that row is within 0.02 px of its target, and Once is set again.
			if (sounds[i-1].guiTexture.pixelInset.y <= movedPositionSounds[i-1] + 0.02f){
				Once = true;
				itemClickMove = false;
			}
		}
		
		//items click move back
		if (itemClickMoveBack){
			
			// Collapsing mirrors expanding with the offsets added: the j-th sound goes back up j +
			// 1 rows to its banner, and the later rows rise pickSoundsNum rows.
			if (OnceBack){
				for (j = 0; j <= pickSoundsNum-1; j++){
					for (i = 0; i <= soundsTextureLength; i++)
						if (i == clickedSoundNums[j])
							movedPositionClickedSounds[j] = sounds[i].guiTexture.pixelInset.y + sounds[0].guiTexture.pixelInset.height * (j + 1);
					for (i = 0; i <= itemsTextureLength; i++)
						movedPositionItems[i] = items[i].guiTexture.pixelInset.y + sounds[0].guiTexture.pixelInset.height * (j + 1);
					for (i = 0; i <= soundsTextureLength; i++){
						if (sounds[i])
							movedPositionSounds[i] = sounds[i].guiTexture.pixelInset.y + sounds[0].guiTexture.pixelInset.height * (j + 1);
					}
				}
				
				OnceBack = false;
			}
			
			for(j = 0; j <= pickSoundsNum-1; j++){
				for (i = 0; i <= soundsTextureLength; i++){
					if (i == clickedSoundNums[j]){
						SetInsetY(sounds[i].guiTexture, Mathf.Lerp(sounds[i].guiTexture.pixelInset.y, movedPositionClickedSounds[j], Time.deltaTime*15));
						
						// Alpha falls by 0.1 per frame, so a row fades out over ten frames as it
						// slides back.
						SetAlpha(sounds[i].guiTexture, sounds[i].guiTexture.color.a - 0.1f);
					}
				}
			}
			
			for(i = 0; i <= itemsTextureLength; i++){
				if (i > itemClickNum){
					SetInsetY(items[i].guiTexture, Mathf.Lerp(items[i].guiTexture.pixelInset.y, movedPositionItems[i], Time.deltaTime*15));
				}
			}
			
			for(i = 0; i <= soundsTextureLength; i++){
				if (i > clickedSoundNums[j - 1]){
					SetInsetY(sounds[i].guiTexture, Mathf.Lerp(sounds[i].guiTexture.pixelInset.y, movedPositionSounds[i], Time.deltaTime*15));
				}
			}
			// The collapse ends once the last sound row is within 0.02 px of its raised target.
			if (sounds[i-1].guiTexture.pixelInset.y >= movedPositionSounds[i-1] - 0.02f){
				OnceBack = true;
				itemClickMoveBack = false;
			}
		}
	}

	public virtual  void  Main (){
	}

	public ItemsTableGUI (){}
}
