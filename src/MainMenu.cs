/*
 * Runs the main menu: Escape opens an exit dialog, and buttons open store pages, slide in a mode
 * panel, start a free or carriermode game, or quit. GameManager's ismenuclickable flag works as a
 * lock: menu actions run while it is false, opening a panel sets it true, and choosing a mode or
 * pressing no clears it.
 */
using UnityEngine;

public class MainMenu : MonoBehaviour {
	void Start () {
		AdsHandler.Instance.InitializeAdmobInterstitial();	
	}
	void Update () {
		if(Input.GetKey(KeyCode.Escape)){
			if(!GameManager.Instance.ismenuclickable){
				GameManager.Instance.ismenuclickable=true;
				ExitDiaog();
			}
		}
	}
	void morefun() {
		if(!GameManager.Instance.ismenuclickable){
		Application.OpenURL ("https://play.google.com/store/search?q=Renbebex");
		}
	}
	void modeselect(){
		if(!GameManager.Instance.ismenuclickable){
			iTween.MoveTo(GameObject.Find("Mode"),iTween.Hash("y",0f,"time",0.5f,"easeType",iTween.EaseType.easeInOutBounce));
			GameManager.Instance.ismenuclickable=true;
		}
	}
	void freemode(){
		Destroy(GameObject.Find ("sound"));
		GameManager.Instance.freemode=true;
		GameManager.Instance.carriermode=false;
		Application.LoadLevel(2);
		GameManager.Instance.ismenuclickable=false;
	}
	void carriermode(){
		GameManager.Instance.carriermode=true;
		GameManager.Instance.freemode=false;
		Application.LoadLevel(1);
		GameManager.Instance.ismenuclickable=false;
	}
	void Rateus() {
		if(!GameManager.Instance.ismenuclickable){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.telronex.pizzabike.simulator&hl=en");
		}
	}
	void ExitDiaog () {
		iTween.MoveTo(GameObject.Find("ExitDialog"),iTween.Hash("y",0f,"time",0.5f,"easeType",iTween.EaseType.linear));
	}
	void yesbtn () {
		Application.Quit();
	}
	void nobtn () {
		GameManager.Instance.ismenuclickable=false;
		// Sliding back to y 3 hides the dialog that ExitDiaog brought to y 0.
		iTween.MoveTo(GameObject.Find("ExitDialog"),iTween.Hash("y",3f,"time",0.5f,"easeType",iTween.EaseType.linear));
	}
}
