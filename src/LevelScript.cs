/*
 * Flags the level true in GameManager when an object named ColliderBody enters this trigger.
 */
using UnityEngine;

public class LevelScript : MonoBehaviour {
	
	void Start () {
	
	}

	void Update () {

	}
	void OnTriggerEnter(Collider other){
		if(other.gameObject.name=="ColliderBody"){
			GameManager.Instance.isleveltrue=true;
		}
	}
}
