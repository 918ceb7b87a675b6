using UnityEngine;

[System.Serializable]
public class bgMusic : MonoBehaviour {

	// The music object that woke first, the one kept across scene loads.
	public static GameObject first;

void  Awake (){
	if (first == null)
		first = gameObject;
	DontDestroyOnLoad(gameObject);
}

	public void  Update (){
		GameObject[] objs = GameObject.FindGameObjectsWithTag ("BG");
		if (objs.Length == 1)
			return;
		// Keeps the one that woke first and destroys the rest.
		for (int i = 0; i < objs.Length; i++) {
			if (objs[i] != first)
				Destroy (objs[i]);
		}
	}
}
