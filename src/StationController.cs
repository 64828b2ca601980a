using UnityEngine;
[System.Serializable]
public class StationController : MonoBehaviour {
	
	//On each station of LevelInfo.stations, beside its trigger collider
	public MoveToBus[] Officers;
	public bool isPickStation = true;
	public GameController gameController;
	public ArrowController arrowController;
	
	bool isStarted;
	int countedOfficers;
	
	// The bus stopped inside the trigger starts this station's walks, once.
	void OnTriggerStay(Collider trig){
		if(!isStarted && trig.attachedRigidbody && trig.attachedRigidbody.GetComponent(typeof(VehicleParent)) && trig.attachedRigidbody.velocity.magnitude < 0.1f){
			isStarted = true;
			foreach(MoveToBus officer in Officers){
				if(isPickStation)
					officer.isBusReachedAtPoint = true;
				else
					officer.isBusStopAtPoint = true;
			}
		}
	}
	
	void Update(){
		foreach(MoveToBus officer in Officers){
			if(officer.isPoliceInBus){
				officer.isPoliceInBus = false;
				gameController.CurrentPickPeople++;
				countedOfficers++;
			}
			if(officer.isPoliceOutBus){
				officer.isPoliceOutBus = false;
				gameController.CurrentDropPeople++;
				countedOfficers++;
			}
		}
		// ResetArrow is private: reached by message, as the engine reaches it.
		if(countedOfficers == Officers.Length){
			gameObject.SetActive(false);
			arrowController.gameObject.SendMessage("ResetArrow");
		}
	}
}
