/*
 * Turns this object each frame to face one of the current level's stations on the horizontal
 * plane. One second after start it reads the station list from the game controller, and if the
 * chosen station is inactive it switches to the first active one.
 */
using UnityEngine;
[System.Serializable]
public class ArrowController : MonoBehaviour {
	public Transform Target;
	public GameController gameController;
	public GameObject[] stationArr;
	public int stationNo;
	
	// Use this for initialization
	void Start () {
		Invoke("InitValues",1f);
	}
	
	void InitValues(){
		stationArr = gameController.LevelDetails.stations;
		ResetArrow();
	}
	
	//-------------------Reset Arrow--------------------------
	void ResetArrow(){
		if(!stationArr[stationNo].activeSelf){
			for (int i = 0; i < stationArr.Length; i++) 
			{ 
				if (stationArr[i].activeSelf){
					Debug.Log("stationNo "+i);
					stationNo=i;
					break;
				}
			}	
		}
		Target = stationArr[stationNo].transform;
	}
	
	// Update is called once per frame
	void Update () {
		if(Target != null){
			Vector3 targetPos = Target.position;
			// Using this object's own height for the look point keeps the turn about the vertical
			// axis only.
			transform.LookAt(new Vector3(targetPos.x,transform.position.y,targetPos.z));
		}
	}
}
