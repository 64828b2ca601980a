/*
 * On wake, reads the saved level index and shows only the objective object at that index; an
 * out-of-range index hides them all.
 */
using UnityEngine;
[System.Serializable]
public class ObjectiveController : MonoBehaviour {
	
	public GameObject[] Objectives;
	
	// Use this for initialization
	public  void Awake () {
		GameConstants.LevelNo = PlayerPrefs.GetInt("levelNo");
		for (int i = 0; i < Objectives.Length; i++) 
		{ 
			if(i==GameConstants.LevelNo){
				Debug.Log("level no "+GameConstants.LevelNo);
				Objectives[i].SetActive(true);
			}
			else
				Objectives[i].SetActive(false);
		}
	
	}
}
