/*
 * Moves its own object to the pointer position, 100 units in front of sceneCamera, whenever onDrag
 * runs.
 */
using UnityEngine;

[System.Serializable]
public class MouseFollower : MonoBehaviour {

	public Camera sceneCamera;
	public void onDrag(){
		gameObject.transform.position = sceneCamera.GetComponent<Camera>().ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 100));
	}
}
