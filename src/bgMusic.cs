using UnityEngine;

[System.Serializable]
public class bgMusic : MonoBehaviour {

void  Awake (){
	DontDestroyOnLoad(gameObject);
}

	public void  Update (){
		GameObject[] objs ;
		 objs = GameObject.FindGameObjectsWithTag ("BG");
		if (objs.Length == 1)
			return;
		// Keeps the first one found and destroys the rest.
		for (int i = 1; i < objs.Length; i++) {
			Destroy (objs[i]);
		}
	}
}
