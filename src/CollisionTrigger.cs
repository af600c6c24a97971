using UnityEngine;

public class CollisionTrigger : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	void OnTriggerEnter(Collider other) 
	{ 	
		if (other.gameObject.name == "Collider")
		{
		 GameManager.Instance.isleveltrue = true;
		}
		
	}
}
