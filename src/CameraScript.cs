using UnityEngine;
[System.Serializable]
public class CameraScript : MonoBehaviour {
	
	public Transform target;
	public float distance = 12f;
	public float height = 5f;
	
	public void Start () {
		LateUpdate();
	}
	
	// Behind and above the target, looking at it; with no target yet it does nothing.
	void LateUpdate () {
		if(!target)
			return;
		transform.position = target.position + target.rotation * new Vector3(0, height, -distance);
		transform.LookAt(target);
	}
}
