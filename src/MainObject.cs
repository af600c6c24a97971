/*
 * Runs one driving scene: on start it looks up its scene objects by name, and in career mode it
 * shows the current level's single track and slides in that level's story panel. Each frame it
 * polls flags on the shared GameManager singleton, where other code requests a level win or a
 * pause. It counts down the career lap timer to a game over and points the Arrow at the active
 * track. Win, game-over and pause all slide the same dialog box on screen; the remaining methods
 * restore or stop time, switch levels or reload scenes. GameManager's gamelevel is the shared
 * level number every branch keys on.
 */
using UnityEngine;
using System.Collections;
using tk2dRuntime.TileMap;
using UnityEngine.UI;
public class MainObject : MonoBehaviour 
{

		private GameObject car;
		private GameObject dilogbox;
		private GameObject nextLevel;
		private GameObject Rsume;
		private GameObject Replay;
		private GameObject GUIMain;
		private GameObject Pizzcame;
		private GameObject MainCame;
		private GameObject Gameovertext;
		private GameObject nextleveltext;
		private GameObject pauseleveltext;
		private GameObject Arrow;
		private GameObject track1;
		private GameObject track2;
		private GameObject track3;
		private GameObject track4;
		private GameObject track5;
		private GameObject track6;
		private GameObject track7;
		private GameObject track8;
		
		private GameObject pizzatab;
	
		private GameObject storyboard1;
		private GameObject storyboard2;
		private GameObject storyboard3;
		private GameObject storyboard4;
		private GameObject storyboard5;
		private GameObject storyboard6;
		private GameObject storyboard7;
		private GameObject storyboard8;
		
		/// <summary>
		/// Seconds allowed in career mode, measured from scene load; nextlevel adds 60 per level
		/// without reloading the scene.
		/// </summary>
		public int laptime=100;
		/// <summary>
		/// Seconds left, recomputed each frame in career mode; outside it stays at its default of
		/// 0.
		/// </summary>
		public float timer;
		
		/// <summary>
		/// Latches the game over so gameOver runs once even though the timer keeps counting below
		/// zero.
		/// </summary>
		bool onetime=true;
		string track="Track";

		private GameObject box;

		private int i;

				
		// Use this for initialization
		void Start () 
		{
				
				// All lookups are by exact scene object name; a renamed or missing object leaves
				// the field null and its first SetActive call throws.
				GameManager.Instance.pizzacam = GameObject.Find("PizzaCam");
				GameManager.Instance.pizzaboy = GameObject.Find ("PizzaBoy");
				GameManager.Instance.clickable = false;
				GameManager.Instance.timerStart = true;



				GUIMain = GameObject.Find("GUI");
				MainCame = GameObject.Find("Main Camera");
				   
				pizzatab = GameObject.Find("pizzatab");


				storyboard1 =GameObject.Find("Story1");
				storyboard2 =GameObject.Find("Story2");
				storyboard3 =GameObject.Find("Story3");
				storyboard4 =GameObject.Find("Story4");
				storyboard5 =GameObject.Find("Story5");
				storyboard6 =GameObject.Find("Story6");
				storyboard7 =GameObject.Find("Story7");
				storyboard8 =GameObject.Find("Story8");


				box = GameObject.Find("Pizza Box");
		 
				track1 = GameObject.Find ("Track1");
				track2 = GameObject.Find ("Track2");
				track3 = GameObject.Find ("Track3");
				track4 = GameObject.Find ("Track4");
				track5 = GameObject.Find ("Track5");
				track6 = GameObject.Find ("Track6");
				track7 = GameObject.Find ("Track7");
				track8 = GameObject.Find ("Track8");
				
				dilogbox = GameObject.Find("Dilogbox");
				car = GameObject.Find("Car_01");
				nextLevel = GameObject.Find("Nextbtn");
			    Rsume = GameObject.Find("Resumebtn");
				Replay = GameObject.Find("Restartbtn");
				Gameovertext =GameObject.Find("GameOverText");
				nextleveltext=GameObject.Find("wintext");
				pauseleveltext=GameObject.Find("Pausetext");
				
				Arrow = GameObject.Find("Arrow");

				// pizzacam starts hidden; Update turns it on only for levels that play the pizza
				// handoff.
				pizzatab.SetActive(false);
				nextLevel.SetActive(false);
				GameManager.Instance.pizzacam.SetActive(false);
				// Only one track of the eight is left active, the one matching gamelevel 1 to 8;
				// any other value leaves every track as the scene has it and shows no story panel.
				if( GameManager.Instance.carriermode)
				{
				
						if(GameManager.Instance.gamelevel ==1)
						{
							StartCoroutine(shownotification(storyboard1));
						 track1.SetActive(true);
						 track2.SetActive(false);
						 track3.SetActive(false);
						 track4.SetActive(false);
						 track5.SetActive(false);
						 track6.SetActive(false);
						 track7.SetActive(false);
						 track8.SetActive(false);
				   }	
						else if(GameManager.Instance.gamelevel ==2)
						{
								StartCoroutine(shownotification(storyboard2));
								track1.SetActive(false);
								track2.SetActive(true);
						 track3.SetActive(false);
						 track4.SetActive(false);
						 track5.SetActive(false);
						 track6.SetActive(false);
						 track7.SetActive(false);
						 track8.SetActive(false);
						
						
				
				}
					else if(GameManager.Instance.gamelevel ==3)
						{
								StartCoroutine(shownotification(storyboard3));
								track1.SetActive(false);
						track2.SetActive(false);
							track3.SetActive(true);
						 track4.SetActive(false);
						 track5.SetActive(false);
						 track6.SetActive(false);
						 track7.SetActive(false);
						 track8.SetActive(false);
						
				
				}
					else if(GameManager.Instance.gamelevel ==4)
						{
									StartCoroutine(shownotification(storyboard4));
								 track1.SetActive(false);
						 track2.SetActive(false);
						 track3.SetActive(false);
							 track4.SetActive(true);
						 track5.SetActive(false);
						 track6.SetActive(false);
						 track7.SetActive(false);
						 track8.SetActive(false);
						
						
				}
					else if(GameManager.Instance.gamelevel ==5)
						{
									StartCoroutine(shownotification(storyboard5));
								track1.SetActive(false);
						track2.SetActive(false);
						track3.SetActive(false);
						track4.SetActive(false);
							 track5.SetActive(true);
						 track6.SetActive(false);
						 track7.SetActive(false);
						 track8.SetActive(false);
						
				
				}
					else if(GameManager.Instance.gamelevel ==6)
						{
								StartCoroutine(shownotification(storyboard6));
									track1.SetActive(false);
						 track2.SetActive(false);
						 track3.SetActive(false);
						 track4.SetActive(false);
						 track5.SetActive(false);
							 track6.SetActive(true);
						 track7.SetActive(false);
						 track8.SetActive(false);
						
				
				}
					else if(GameManager.Instance.gamelevel ==7)
						{
								StartCoroutine(shownotification(storyboard7));
								 track1.SetActive(false);
						 track2.SetActive(false);
						 track3.SetActive(false);
						 track4.SetActive(false);
						 track5.SetActive(false);
						 track6.SetActive(false);
							 track7.SetActive(true);
						 track8.SetActive(false);
						
						
				}
					else if(GameManager.Instance.gamelevel ==8)
						{
								StartCoroutine(shownotification(storyboard8));
									track1.SetActive(false);
						 track2.SetActive(false);
						 track3.SetActive(false);
						 track4.SetActive(false);
						 track5.SetActive(false);
						 track6.SetActive(false);
						 track7.SetActive(false);
							 track8.SetActive(true);
						
						
				}
				
			}
			else
			{
			

					track1.SetActive(false);
						 track2.SetActive(false);
						 track3.SetActive(false);
				 track4.SetActive(false);
						 track5.SetActive(false);
						 track6.SetActive(false);
						 track7.SetActive(false);
						 track8.SetActive(false);
						 // Outside career mode no track is active, so the Arrow is shrunk to
						 // nothing rather than deactivated, which keeps the Find("Arrow") calls in
						 // Update working.
						 Arrow.transform.localScale = Vector3.zero;
					
				}
					
		
		}
		
		// Update is called once per frame
		void Update () 
		{

		// isleveltrue is raised elsewhere and cleared below, so a win is handled once per raise.
		if( GameManager.Instance.isleveltrue)
		{
				// Levels 1, 2, 4 and 6 stop the timer and hand control to the pizza camera
				// sequence; gamewin comes later from taponpizza. Other levels win at once.
				if((GameManager.Instance.gamelevel)  ==1 || (GameManager.Instance.gamelevel)  == 2 ||(GameManager.Instance.gamelevel)  == 4 ||(GameManager.Instance.gamelevel)  == 6)
				{
							GameManager.Instance.timerStart=false;
									GameManager.Instance.pizzacam.SetActive(true);
									GameManager.Instance.pizzaboy.animation.Play("Take 001");
									StartCoroutine(pizzatab1());
								MainCame.SetActive(false);
							
				}
				else
				{
				gamewin();
					
				}
				
				// Cleared after either branch so the cutscene coroutine is not started again next
				// frame.
				GameManager.Instance.isleveltrue=false;
			
		}
		// Same one-shot pattern as isleveltrue: handle the request, then clear it.
		if(GameManager.Instance.gamepause )
		{
		
			gamepause();
			GameManager.Instance.gamepause = false;
				 
		
		}
		
		
		// Rotating by zero leaves the map unchanged; the position line pins BikeMap to a fixed
		// local spot every frame.
		GameObject.Find("BikeMap").transform.Rotate(0,0,0);
		GameObject.Find("BikeMap").transform.localPosition = new Vector3(0.17f, 7.36f, -0.43f);
		
		if(GameManager.Instance.carriermode && GameManager.Instance.timerStart)
		{
						// Time.timeSinceLevelLoad keeps growing across in-scene level changes, so
						// with laptime 100 and 37.4 s elapsed timer is 62.6 and the label shows
						// CeilToInt, 63.
						timer = laptime - Time.timeSinceLevelLoad;
						GameObject.Find("Timer").GetComponent<tk2dTextMesh> ().text = "" + Mathf.CeilToInt(timer);
					 Debug.Log("time"+timer);
					// Below 0.1 the label would still round up to 1, so it is forced to 0 and the
					// game over fires.
					if(timer < 0.1f && onetime) 
								{
								//if game over false then also timer run so it will call first time only.
								Debug.Log("insidet he game over************************************");
								GameObject.Find("Timer").GetComponent<tk2dTextMesh> ().text = "" +0;
									gameOver();
						onetime=false;
					
								}
		}
			// Runs in every mode; with timer at 0 outside career mode, or after time runs out, the
			// label stays at 0.
			if(timer<.1f)
			{
			 GameObject.Find("Timer").GetComponent<tk2dTextMesh> ().text = "" +0;
			 }
	


		// Turns the Arrow toward the active level's track each frame; after gamewin increments
		// gamelevel, it points at the next track.
		if(GameManager.Instance.gamelevel ==1)
		{
			GameObject.Find("Arrow").transform.LookAt(track1.transform);
		}
		else if(GameManager.Instance.gamelevel ==2)
		{
			GameObject.Find("Arrow").transform.LookAt(track2.transform);
		}
		 else if(GameManager.Instance.gamelevel ==3)
		{
			GameObject.Find("Arrow").transform.LookAt(track3.transform);
		}
		else if(GameManager.Instance.gamelevel ==4)
		{
			GameObject.Find("Arrow").transform.LookAt(track4.transform);
		}
		 else if(GameManager.Instance.gamelevel ==5)
		{
			GameObject.Find("Arrow").transform.LookAt(track5.transform);
		}
		 else if(GameManager.Instance.gamelevel ==6)
		{
			GameObject.Find("Arrow").transform.LookAt(track6.transform);
		 }
		 else if(GameManager.Instance.gamelevel ==7)
		{
			GameObject.Find("Arrow").transform.LookAt(track7.transform);
		}
		 else if(GameManager.Instance.gamelevel ==8)
		{
			GameObject.Find("Arrow").transform.LookAt(track8.transform);
		}
		 
		  
		 
		}

		/// <summary>
		/// Shows the win dialog, records progress and advances gamelevel; the dialog stays until a
		/// button handler such as nextlevel moves it off screen.
		/// </summary>
		void gamewin()
		{
			GUIMain.SetActive(false);
			nextleveltext.SetActive(true);
			GameManager.Instance.timerStart=false;
			Rsume.SetActive(false);
			Replay.SetActive (false);
			Gameovertext.SetActive(false);
			pauseleveltext.SetActive(false);
			
			// Level 8 is the last, so no Next button is offered.
			if(GameManager.Instance.gamelevel ==8)
			{
				nextLevel.SetActive(false);
			}
			else
			{
				nextLevel.SetActive(true);
			}
			iTween.MoveTo(dilogbox,iTween.Hash("x",4.55,"time",1));
			// Saved progress defaults to 1; the current track is hidden only when this level is
			// not beyond it.
			if(GameManager.Instance.gamelevel <=PlayerPrefs.GetInt("gamelevel", 1))
			{
				if((GameManager.Instance.gamelevel) ==1)
				{
					track1.SetActive(false);
				}
				else if((GameManager.Instance.gamelevel) ==2)
				{
					track2.SetActive(false);
				}
				else  if((GameManager.Instance.gamelevel) ==3)
				{
					track3.SetActive(false);
				}
				else if((GameManager.Instance.gamelevel) ==4)
				{
					track4.SetActive(false);
				}
				else if((GameManager.Instance.gamelevel) ==5)
				{
					track5.SetActive(false);
				}
				else if((GameManager.Instance.gamelevel) ==6)
				{
					track6.SetActive(false);
				}
				else if((GameManager.Instance.gamelevel) ==7)
				{
					track7.SetActive(false);
				}
				else if((GameManager.Instance.gamelevel) ==8)
				{
					track8.SetActive(false);
				}
				
			}
			// Incremented before saving, so beating level 3 with a save of 3 stores 4 and unlocks
			// the next level.
			GameManager.Instance.gamelevel ++;
			AdsHandler.Instance.ShowChartboost();
			// Only raises the save, so replaying an earlier level never lowers it.
			if(GameManager.Instance.gamelevel > PlayerPrefs.GetInt("gamelevel", 1))
				PlayerPrefs.SetInt("gamelevel", GameManager.Instance.gamelevel);
		}
		/// <summary>
		/// Slides in the dialog with only Restart shown; once it arrives, StopGame freezes time and
		/// audio.
		/// </summary>
		void gameOver()
		{
		 
			Replay.SetActive(true);
			GUIMain.SetActive(false);
			nextLevel.SetActive(false);
			Rsume.SetActive(false);
			Gameovertext.SetActive(true);
			pauseleveltext.SetActive(false);
			nextleveltext.SetActive(false);
		   	 // The oncomplete target must be this GameObject so iTween can call StopGame here by
		   	 // name.
		   	 iTween.MoveTo(dilogbox,iTween.Hash("x",4.55,"oncomplete","StopGame","onCompleteTarget",gameObject,"time",1));
			track1.SetActive(false);
						 track2.SetActive(false);
						 track3.SetActive(false);
				 track4.SetActive(false);
						 track5.SetActive(false);
						 track6.SetActive(false);
						 track7.SetActive(false);
						 track8.SetActive(false);
					AdsHandler.Instance.ShowUnityAd();
		}
		/// <summary>
		/// Undoes gamepause: restarts the timer, slides the dialog off to the right and restores
		/// time scale and audio.
		/// </summary>
		void gamersume()
		{
		GameManager.Instance.timerStart=true;
			GUIMain.SetActive(true);
			// An empty oncomplete name leaves nothing to run after the slide.
			iTween.MoveTo(dilogbox,iTween.Hash("x",15.55,"oncomplete","","onCompleteTarget",gameObject,"time",1));
		 
			Time.timeScale =1;
			AudioListener.pause =false;
		 
		}
		
		/// <summary>
		/// Shows Resume and Restart; like gameOver, time freezes only when the slide finishes via
		/// StopGame.
		/// </summary>
		void gamepause()
		{
		 
			Rsume.SetActive(true); 
			Replay.SetActive(true);
			GUIMain.SetActive(false);
			iTween.MoveTo(dilogbox,iTween.Hash("x",4.55,"oncomplete","StopGame","onCompleteTarget",gameObject,"time",1));
			nextLevel.SetActive(false);
			Gameovertext.SetActive(false);
			nextleveltext.SetActive(false);
			pauseleveltext.SetActive(true);
		
			 AdsHandler.Instance.ShowAdmobInterstitial();
		}
		/// <summary>
		/// Reloading the current scene runs Start again, so tracks, timer and story panel are
		/// rebuilt from GameManager's state.
		/// </summary>
		void gamerestart()
		{
		 
				GameManager.Instance.timerStart=true;
				Time.timeScale =1;
				AudioListener.pause =false;
				// Time scale and audio must be restored first, since both persist across scene
				// loads.
				Application.LoadLevel(Application.loadedLevel);
			
		}
		/// <summary>
		/// Loads the scene at build index 0 after undoing any freeze.
		/// </summary>
		void Menu()
		{
				Time.timeScale =1;
				AudioListener.pause =false;
				Application.LoadLevel(0);		
		}
		/// <summary>
		/// Continues to the level gamewin already set, in the same scene, so Start does not run
		/// again; the track and story panel are switched on here instead.
		/// </summary>
		void nextlevel()
		{
			
			GameManager.Instance.timerStart=true;
				Time.timeScale =1;
				AudioListener.pause =false;
				GUIMain.SetActive(true);
				// Level 9 is past the last track, so the Arrow is hidden.
				if( GameManager.Instance.gamelevel ==9)
						Arrow.transform.localScale = Vector3.zero;
				if((GameManager.Instance.gamelevel) ==1)
				{
					track1.SetActive(true);
				}
				else if((GameManager.Instance.gamelevel) ==2)
				{
				
						// laptime is cumulative because the elapsed clock is never reset: it was
						// 100 for level 1, becomes 160 for level 2, 220 for level 3.
						laptime+=60;
						StartCoroutine(shownotification(storyboard2));
						track2.SetActive(true);
				}
				else  if((GameManager.Instance.gamelevel) ==3)
				{
						laptime+=60;
						StartCoroutine(shownotification(storyboard3));
						track3.SetActive(true);
				}
				else if((GameManager.Instance.gamelevel) ==4)
				{
				
						laptime+=60;
						StartCoroutine(shownotification(storyboard4));
						track4.SetActive(true);
				}
				else if((GameManager.Instance.gamelevel) ==5)
				{
				
						laptime+=60;
						StartCoroutine(shownotification(storyboard5));
						track5.SetActive(true);
				}
				else if((GameManager.Instance.gamelevel) ==6)
				{
				
						laptime+=60;
						StartCoroutine(shownotification(storyboard6));
						track6.SetActive(true);
				}
				else if((GameManager.Instance.gamelevel) ==7)
				{
				
						laptime+=60;
						StartCoroutine(shownotification(storyboard7));
						track7.SetActive(true);
				}
				else if((GameManager.Instance.gamelevel) ==8)
				{
				
						laptime+=60;
						StartCoroutine(shownotification(storyboard8));
						track8.SetActive(true);
				}
			
			
			AdsHandler.Instance.ShowUnityAd();
				iTween.MoveTo(dilogbox,iTween.Hash("x",14.55,"oncomplete","","onCompleteTarget",gameObject,"time",1));
		}
		/// <summary>
		/// Opens a store search page in the platform's browser or store app.
		/// </summary>
		void morefun()
		{
				Application.OpenURL("https://play.google.com/store/search?q=Renbebex");
		}
		void Rateus()
		{
				Application.OpenURL("https://play.google.com/store/apps/details?id=com.telronex.pizzabike.simulator&hl=en");
		}
		
		/// <summary>
		/// Freezes scaled time and pauses all audio; WaitForSeconds coroutines and time-based
		/// iTween moves stall until timeScale returns to 1.
		/// </summary>
		void StopGame()
		{
		 Time.timeScale =0;
		 AudioListener.pause =true;
		 
		}
		
		/// <summary>
		/// Slides a story panel to x=0 over 2 s, holds it until 3 s after the start, then slides it
		/// out to x=10 over 2 s.
		/// </summary>
		IEnumerator shownotification(GameObject gamobject)
		{
		
		 iTween.MoveTo(gamobject ,iTween.Hash("x",0,"oncomplete","","onCompleteTarget",gameObject,"time",2));
		 yield return new WaitForSeconds(3);
		
		  iTween.MoveTo(gamobject ,iTween.Hash("x",10,"oncomplete","","onCompleteTarget",gameObject,"time",2));
		}
		
		/// <summary>
		/// Alternates ads on counterAds parity: even counts initialize an interstitial and show one
		/// ad type, odd counts show the other.
		/// </summary>
		void showad()
		{
			if(GameManager.Instance.counterAds %2 ==0 )
			{
			 AdsHandler.Instance.InitializeAdmobInterstitial();
			 AdsHandler.Instance.ShowChartboost();
		 }
		  else 
		  {
			 AdsHandler.Instance.ShowUnityAd();
		   }
				GameManager.Instance.counterAds ++;
		}
		
		
		/// <summary>
		/// Acts only after pizzatab1 has set clickable; otherwise the coroutine ends at once.
		/// </summary>
		IEnumerator taponpizza()
		{
		if(GameManager.Instance.clickable)
		{
					box.SetActive(false);
					pizzatab.SetActive(false);
					iTween.MoveTo(GameObject.Find("pizzatab1"),iTween.Hash("z",.34f,"islocal",true,"time",.5f,"easeType",iTween.EaseType.linear));
			 
					yield return new WaitForSeconds(2);
					iTween.MoveTo(GameObject.Find("pizzatab1"),iTween.Hash("z",10f,"islocal",true,"time",2,"easeType",iTween.EaseType.linear));
					yield return new WaitForSeconds(1);
					MainCame.SetActive(true);
					box.SetActive(true);
					GameManager.Instance.clickable = false;
					// Puts pizzacam back at its starting pose so the next handoff level moves it
					// from the same place.
					GameManager.Instance.pizzacam.transform.localPosition = new 		Vector3(-20.28613f,.5701141f,.2011719f);
					GameManager.Instance.pizzacam.transform.localRotation = Quaternion.Euler(0,90,0);
					GameManager.Instance.pizzacam.SetActive(false);
					gamewin();
		 }
		}
	
	
	/// <summary>
	/// Lets the pizza handoff animation run for 4 s, then moves and turns PizzaCam over 2 s before
	/// allowing the tap.
	/// </summary>
	IEnumerator pizzatab1()
	{
			yield return new WaitForSeconds(4);
			iTween.MoveTo(GameObject.Find("PizzaCam"),iTween.Hash("x",-14.5f,"y",3.41,"islocal",true,"time",2,"easeType",iTween.EaseType.linear));
			iTween.RotateTo(GameObject.Find("PizzaCam"),iTween.Hash("x",19.1f,"y",87.1,"z",0,"islocal",true,"time",2,"easeType",iTween.EaseType.linear));
			yield return new WaitForSeconds(2);
			// Opens the window that taponpizza checks, and shows the tab the player taps.
			GameManager.Instance.clickable = true;
			pizzatab.SetActive(true);
	   
	}
}
