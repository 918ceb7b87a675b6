/*
 * Static helpers for Unity UI objects: showing, hiding and enabling input through CanvasGroup,
 * swapping sprites, rectangle overlap tests, iTween moves and scales, audio play and stop, timed
 * reveal and hide coroutines, and an in-place shuffle. Every helper looks up components on the
 * object it is passed, so that object must carry the component named (CanvasGroup, Image,
 * RectTransform, AudioSource). The static fields below hold values shared by all callers. The
 * coroutine helpers only run when a MonoBehaviour starts them; timeHide does this itself.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class GameUiHelper : MonoBehaviour{
	
	
	
	/// <summary>
	/// Static and NonSerialized, so these values belong to the class, not to any component, and are
	/// never saved with a scene or shown in the inspector.
	/// </summary>
	[System.NonSerialized] public static bool musicStat = true;
	[System.NonSerialized] public static bool bgStat = true;
	
	
	[System.NonSerialized] public static int meatNo = 1;
	[System.NonSerialized] public static int glassNo;
	[System.NonSerialized] public static int juiceNo;
	/// <summary>
	/// Fixed lengths of 6, 4 and 4; an index outside those ranges throws.
	/// </summary>
	[System.NonSerialized] public static int[] sMeat = new int[6];
	[System.NonSerialized] public static int[] Level = new int[4];
	[System.NonSerialized] public static Sprite[] loadImg = new Sprite[4];
	
	[System.NonSerialized] public static int bMode = 2;
			
	
	/// <summary>
	/// Changes only alpha; whether the object takes clicks is left as it was.
	/// </summary>
	public static void Visible(Transform GameObj, bool mode){
		if(mode)
			GameObj.GetComponent<CanvasGroup>().alpha = 1;
		else
			GameObj.GetComponent<CanvasGroup>().alpha = 0;
	}
	
	/// <summary>
	/// The counterpart of Visible: switches input on or off but leaves alpha alone, so an object
	/// can be visible yet not clickable.
	/// </summary>
	public static void Drag(Transform GameObj, bool mode){
		if(mode){
			GameObj.GetComponent<CanvasGroup>().interactable = true;
			GameObj.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}else{
			GameObj.GetComponent<CanvasGroup>().interactable = false;
			GameObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}	
		
	/// <summary>
	/// Sets alpha and input together; EnableG below does the same for a GameObject reference.
	/// </summary>
	public static void Enable(Transform GameObj, bool mode){
		if(mode){
			GameObj.GetComponent<CanvasGroup>().alpha = 1;
			GameObj.GetComponent<CanvasGroup>().interactable = true;
			GameObj.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}else{
			GameObj.GetComponent<CanvasGroup>().alpha = 0;
			GameObj.GetComponent<CanvasGroup>().interactable = false;
			GameObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}
	
	public static void EnableG(GameObject GameObj, bool mode){
		if(mode){
			GameObj.GetComponent<CanvasGroup>().alpha = 1;
			GameObj.GetComponent<CanvasGroup>().interactable = true;
			GameObj.GetComponent<CanvasGroup>().blocksRaycasts = true;
		}else{
			GameObj.GetComponent<CanvasGroup>().alpha = 0;
			GameObj.GetComponent<CanvasGroup>().interactable = false;
			GameObj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		}
	}
	
	
	//To Change Sprite	
	public static void changeSprite(Transform GameObj, Sprite img){
		GameObj.GetComponent<Image>().sprite = img;
	}
	
	//To animate Sprite
	public static void Animate(Animator GameObj, string state){
		// Alpha is forced to 1 first so the animated object shows even if an earlier call hid it.
		GameObj.transform.GetComponent<CanvasGroup>().alpha = 1;
		GameObj.GetComponent<Animator>().Play(state);
	}
	
	//To check collision between images
	public static int checkHit(Transform Coll, Transform Coll2){
		
		
		// Treats each localPosition as the rect's lower-left corner and width and height as its
		// extent, and returns 1 on overlap, else 0. Edges that only touch are no hit: A at x 0
		// with width 100 and B at x 100 give 100 <= 100, so 0. Local positions compare correctly
		// only when both objects share a parent.
		float xi = Coll.GetComponent<RectTransform>().rect.width;
		float yi = Coll.GetComponent<RectTransform>().rect.height;
		float xii = Coll.transform.localPosition.x;
		float yii = Coll.transform.localPosition.y;
		
		float xi2 = Coll2.GetComponent<RectTransform>().rect.width;
		float yi2 = Coll2.GetComponent<RectTransform>().rect.height;
		float xii2 = Coll2.transform.localPosition.x;
		float yii2 = Coll2.transform.localPosition.y;
				
				
		if (!(xii >= xii2 + xi2 ||
            xii + xi <= xii2 ||
            yii >= yii2 + yi2 ||
            yi + yii <= yii2)
        ) {
            return 1;
        } else
        	return 0;
	}
	
	//To check collision between images
	public static int checkHit2(Transform Coll, Transform Coll2){
		
		
		// Same test as checkHit, but with world positions and half the width as the horizontal
		// extent: a width of 100 reaches only 50 along x. Height is used in full.
		float xi = Coll.GetComponent<RectTransform>().rect.width/2;
		float yi = Coll.GetComponent<RectTransform>().rect.height;
		float xii = Coll.transform.position.x;
		float yii = Coll.transform.position.y;				
		
		float xi2 = Coll2.GetComponent<RectTransform>().rect.width/2;
		float yi2 = Coll2.GetComponent<RectTransform>().rect.height;
		float xii2 = Coll2.transform.position.x;
		float yii2 = Coll2.transform.position.y;
				
		if (!(xii >= xii2 + xi2 ||
            xii + xi <= xii2 ||
            yii >= yii2 + yi2 ||
            yi + yii <= yii2)
        ) {
            return 1;
        } else
        	return 0;
	}
	
	//To check collision between images
	public static int checkHit3(Transform Coll, Transform Coll2){
		
		
		// Same as checkHit with full sizes, but reads world positions instead of local ones.
		float xi = Coll.GetComponent<RectTransform>().rect.width;
		float yi = Coll.GetComponent<RectTransform>().rect.height;
		float xii = Coll.transform.position.x;
		float yii = Coll.transform.position.y;		
		
		float xi2 = Coll2.GetComponent<RectTransform>().rect.width;
		float yi2 = Coll2.GetComponent<RectTransform>().rect.height;
		float xii2 = Coll2.transform.position.x;
		float yii2 = Coll2.transform.position.y;
				
		if (!(xii >= xii2 + xi2 ||
            xii + xi <= xii2 ||
            yii >= yii2 + yi2 ||
            yi + yii <= yii2)
        ) {
            return 1;
        } else
        	return 0;
	}

	
	/// <summary>
	/// gm1 is turned off before gm2 is turned on, so if both are the same object it ends up shown.
	/// </summary>
	public static void changeTray(GameObject gm1, GameObject gm2){
					
		//Change last index set to none
		gm1.GetComponent<CanvasGroup>().alpha = 0;
		gm1.GetComponent<CanvasGroup>().interactable = false;
		gm1.GetComponent<CanvasGroup>().blocksRaycasts = false;
		
		//Change current index set to active
		gm2.GetComponent<CanvasGroup>().alpha = 1;
		gm2.GetComponent<CanvasGroup>().interactable = true;
		gm2.GetComponent<CanvasGroup>().blocksRaycasts = true;
	}
	
	
	public static void setSize(Transform obj, Sprite sp, int si){
		// Sprite bounds are in world units, so si scales them to UI size: bounds 1.28 by 0.64 with
		// si 100 give 128 by 64.
		float imgWidth = sp.bounds.size.x * si;
		float imgHeight = sp.bounds.size.y * si;
		obj.GetComponent<RectTransform>().sizeDelta = new Vector2(imgWidth, imgHeight);
			
	}
	
	
	public static void moveTo(GameObject obj, float to, float speed){
		// Only x is given, so the other axes stay put. A speed instead of a time means longer
		// moves take longer.
		iTween.MoveTo(obj, new Hashtable()
		{
			{"x", to},
			{"speed", speed},
			{"easetype", "easeIn"}
		});
	}
	
	public static void moveToY(GameObject obj, float to, float speed){
		iTween.MoveTo(obj, new Hashtable()
		{
			{"y", to},
			{"speed", speed},
			{"easetype", "easeIn"}
		});
	}
	
	//To scale
	public static void reScale(GameObject obj, float speed){
		
		// Collapses to zero before springing back to full size, so the pop plays from nothing on
		// every call. z stays 1.
		obj.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
		iTween.ScaleTo(obj, new Hashtable()
		{
			{"x", 1},
			{"y", 1},
			{"speed", speed},
			{"easetype", "spring"}
		});
	}
	
	/// <summary>
	/// Grows from zero to size; reScaleSize2 instead starts at size and springs to size2.
	/// </summary>
	public static void reScaleSize(GameObject obj, float speed, float size){
		
		obj.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
		iTween.ScaleTo(obj, new Hashtable()
		{
			{"x", size},
			{"y", size},
			{"speed", speed},
			{"easetype", "spring"}
		});
	}
	
	public static void reScaleSize2(GameObject obj, float speed, float size, float size2){
		
		obj.GetComponent<RectTransform>().localScale = new Vector3(size, size, 1);
		iTween.ScaleTo(obj, new Hashtable()
		{
			{"x", size2},
			{"y", size2},
			{"speed", speed},
			{"easetype", "spring"}
		});
	}
	
	public static void reScale2(GameObject obj, float speed){
		
		// Input is switched off at once, not when the shrink ends, and alpha is untouched.
		obj.GetComponent<RectTransform>().localScale = new Vector3(1, 1, 1);
		iTween.ScaleTo(obj, new Hashtable()
		{
			{"x", 0},
			{"y", 0},
			{"speed", speed},
			{"easetype", "spring"}
		});
		
		obj.GetComponent<CanvasGroup>().interactable = false;
		obj.GetComponent<CanvasGroup>().blocksRaycasts = false;
		
	}
	
	//To scale
	public static void reScaleN(GameObject obj, float speed){
		
		// Same zero-to-one grow as reScale but with linear easing.
		obj.GetComponent<RectTransform>().localScale = new Vector3(0, 0, 1);
		iTween.ScaleTo(obj, new Hashtable()
		{
			{"x", 1},
			{"y", 1},
			{"speed", speed},
			{"easetype", "none"}
		});
		
	}
	

	public static void Sound(GameObject Obj, bool stat){
		
		if(stat == true)
			Obj.GetComponent<AudioSource>().Play();
		else
			Obj.GetComponent<AudioSource>().Stop();
	}
	
	//To Fade img
	public static void alphaDown(Transform Obj, float speed){
		// Fades the Image's renderer alpha, which is separate from the CanvasGroup alpha; true
		// makes the fade ignore Time.timeScale.
		Obj.GetComponent<Image>().CrossFadeAlpha(0.0f, speed, true);
	}
	
	
	public static void swapArrow(Transform GameObj, Transform GameObj2){
		GameObj.GetComponent<CanvasGroup>().alpha = 0;
		GameObj2.GetComponent<CanvasGroup>().alpha = 1;
	}	
	
	public static void getObject(GameObject bound, Transform[] arr, int count){
		
		// Fills the first count slots in child order; count must not exceed the array length or
		// the child count.
		for (int i = 0; i < count; i++)
			arr[i] = bound.transform.GetChild(i);
	}
	
	public static void alphaUp(Transform obj, float speed){
		// Alpha is set to 0 first so the fade always starts from invisible.
		obj.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
		obj.GetComponent<Image>().CrossFadeAlpha(1.0f, speed, true);
	}

		
	public static void timeHide(Transform obj, float time){
		obj.GetComponent<CanvasGroup>().alpha = 0;
		// Finds the first MonoBehaviour on obj to host the coroutine, so obj needs one. Destroying
		// that component or deactivating its object stops the delayed reveal.
		MonoBehaviour mono = obj.GetComponent<MonoBehaviour>();
		mono.StartCoroutine(timeVisi(time, obj));
	}
	
		
	public static IEnumerator timeVisi(float time, Transform obj) {
		   
		    // WaitForSeconds uses scaled time, so with Time.timeScale at 0 the wait never ends.
		    yield return new WaitForSeconds(time);
		    
		    obj.GetComponent<CanvasGroup>().alpha = 1;
	}
	
	/// <summary>
	/// The caller must start this with StartCoroutine; it restores visibility and input together
	/// after the delay.
	/// </summary>
	public static IEnumerator timeDrag(Transform obj, float time) {
		   
		    yield return new WaitForSeconds(time);
		    
		    obj.GetComponent<CanvasGroup>().alpha = 1;	
			obj.GetComponent<CanvasGroup>().interactable = true;
			obj.GetComponent<CanvasGroup>().blocksRaycasts = true;
	}
	
	
		
	//Hide current object if completed
	public static IEnumerator hideObj(Transform obj, float time) {
		   
		    // Only alpha is cleared; the object still takes clicks unless input is turned off
		    // elsewhere.
		    yield return new WaitForSeconds(time);
		    
				obj.GetComponent<CanvasGroup>().alpha = 0;
		    
	}
	
		
	/// <summary>
	/// Walks the array from the end and swaps each slot with a randomly chosen one at or before it.
	/// Random.Range with ints excludes the upper bound, so r runs from 0 to i and a slot may keep
	/// its item.
	/// </summary>
	public static void RandomizeArray(UnityScript.Lang.Array arr){
		// Arrays of length 0 or 1 skip the loop. For length 3, i = 2 picks r from 0 to 2, then i =
		// 1 picks r from 0 to 1.
		for (var i = arr.length - 1; i > 0; i--) { 
		    var r = Random.Range(0, i + 1); 
		    var tmp = arr[i]; 
		    arr[i] = arr[r]; 
		    arr[r] = tmp; 
		}
	}
		
}
