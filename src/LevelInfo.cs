/*
 * Settings for one level: the time limit in seconds, the pick and drop targets, and the stations
 * the arrow points at.
 */
using UnityEngine;

[System.Serializable]
public class LevelInfo : MonoBehaviour {
	
	public int time = 300;
	
	//Station Or Bus Info
	public int PickPeople = 5;
	public int DropPeople = 5;
	
	public GameObject[] stations;
	
}
