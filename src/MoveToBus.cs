/*
 * Walks one passenger object between a station point and whichever bus gate is nearer. Setting
 * isBusReachedAtPoint starts a boarding walk, and setting isBusStopAtPoint starts an exit walk;
 * each flag is cleared as soon as it is seen. Arrival is marked through isPoliceInBus or
 * isPoliceOutBus by a timed call that lasts as long as the tween. The gates are fetched from the
 * vehicle one second after start.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class MoveToBus : MonoBehaviour {
	
	public GameObject BusPoint;
	public GameObject StationPoint;
	public GameObject People;
	public float movingTowardBusSpeed = 15f;
	public float movingTowardStationSpeed = 15f;
	public bool isBusReachedAtPoint;
	public bool isBusStopAtPoint;
	
	[HideInInspector]
	public Actions ActionController;
	
	public GameObject Controller;
	
	[HideInInspector]
	public ControlScript ControllerScript;
	
	[HideInInspector]
	public GameObject Gate1;
	[HideInInspector]
	public GameObject Gate2;
	
	public bool isPoliceInBus;
	
	public bool isPoliceOutBus;
	
	// Use this for initialization
	void Start () {
		isPoliceInBus = false;
		Invoke("InitValues",1);
		
		ActionController = (Actions) People.GetComponent(typeof(Actions));
	}
	
	void InitValues(){
			ControllerScript = (ControlScript) Controller.GetComponent(typeof(ControlScript));
			Gate1 = ControllerScript.newVehicleScript.Gate1;
			Gate2 = ControllerScript.newVehicleScript.Gate2;
	}
	
	// Update is called once per frame
	void Update () {
			MovingTowardBusGates();
			MovingTowardBusStop();
		
	}
	
	
	void MovingTowardBusGates(){
		if(isBusReachedAtPoint){
			isBusReachedAtPoint = false;
			// Integer Random.Range excludes the max, so the delay is 0, 1 or 2 whole seconds; the
			// exit walk uses 0 or 1.
			int rand = Random.Range(0,3);
			Invoke("ManagePeopleTowardBus",rand);
		}
	}
	
	public void ManagePeopleTowardBus(){
			// Cancelling both pending arrival calls keeps an earlier walk's timed call from
			// marking an arrival during this walk.
			CancelInvoke("PeopleReachedOnStation");
			CancelInvoke("PeopleReachedOnBus");
		
			People.SetActive(true);
			
			People.transform.position = StationPoint.transform.position;

			ActionController.Walk();
			
			// Both distances are measured from the station point, where the passenger has just
			// been placed; a tie picks Gate2.
			float distanceFromGate1 = Vector3.Distance(People.transform.position,Gate1.transform.position);
			float distanceFromGate2 = Vector3.Distance(People.transform.position,Gate2.transform.position);
			
			if(distanceFromGate1<distanceFromGate2){
				People.transform.LookAt(Gate1.transform);
				Hashtable args = new Hashtable();
				args.Add("position", Gate1.transform.position);
				// iTween's "time" is a duration in seconds, so a larger value gives a slower walk.
				args.Add("time",movingTowardBusSpeed);
				args.Add("transition","linear");
				args.Add("oncomplete", "PeopleReachedOnBus");
				// oncomplete is sent to the passenger object; the Invoke below calls this
				// component's handler after the same duration.
				args.Add("oncompletetarget", People);
				iTween.moveTo(People, args);
			}
			else{
				People.transform.LookAt(Gate2.transform);
				Hashtable args = new Hashtable();
				args.Add("position", Gate2.transform.position);
				args.Add("time",movingTowardBusSpeed);
				args.Add("transition","linear");
				args.Add("oncomplete", "PeopleReachedOnBus");
				args.Add("oncompletetarget", People);
				iTween.moveTo(People, args);
			}
			
			Invoke("PeopleReachedOnBus",movingTowardBusSpeed);
		}
		
		
		void MovingTowardBusStop(){
		if(isBusStopAtPoint){
			isBusStopAtPoint = false;
			int rand = Random.Range(0,2);
			Invoke("ManagePeopleTowardStation",rand);
		}
	}
		
		public void ManagePeopleTowardStation(){
			CancelInvoke("PeopleReachedOnBus");
			CancelInvoke("PeopleReachedOnStation");
			
			People.SetActive(true);
			// The exit walk starts at the gate nearer to the station.
			ResetPosition();

			ActionController.Walk();
			
			Hashtable args = new Hashtable();
			args.Add("position", StationPoint.transform.position);
			args.Add("time",movingTowardStationSpeed);
			args.Add("transition","linear");
			args.Add("oncomplete", "PeopleReachedOnStation");
			args.Add("oncompletetarget", People);
			
			iTween.moveTo (People, args);
			
			Invoke("PeopleReachedOnStation",movingTowardStationSpeed);
		}
		
		
		
		public void ResetPosition(){
			
			float distanceFromGate1 = Vector3.Distance(StationPoint.transform.position,Gate1.transform.position);
			float distanceFromGate2 = Vector3.Distance(StationPoint.transform.position,Gate2.transform.position);
			
			if(distanceFromGate1<distanceFromGate2)
				People.transform.position = Gate1.transform.position;
			else
				People.transform.position = Gate2.transform.position;
			
			People.transform.LookAt(StationPoint.transform);
		}
		
		void PeopleReachedOnBus(){
			People.SetActive(false);
			// Neither arrival flag is cleared in this component after it is set, except
			// isPoliceInBus in Start.
			isPoliceInBus = true;
		}
		
		void PeopleReachedOnStation(){
			isPoliceOutBus = true;
			// Facing the bus point and switching to the idle action leaves the passenger waiting
			// at the station.
			People.transform.LookAt(BusPoint.transform);
			ActionController.Stay();
		}
		
		
}
