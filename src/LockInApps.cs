/*
 * On first run only, records that run and sets the saved game level to 1.
 */
using UnityEngine;

public class LockInApps : MonoBehaviour {
	// Use this for initialization
	void Start () {
		if(!PlayerPrefsX.GetBool("firsttime",false)){
			PlayerPrefsX.SetBool("firsttime",true);
			PlayerPrefs.SetInt("gamelevel",1);
		}
	}
}
