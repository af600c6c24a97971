/*
 * Drives the level-selection screen. Start drops eight track objects into place and shows a lock
 * on each level above the saved gamelevel, which defaults to 1. It then shows an interstitial ad.
 * Each loadlevel method stores its level in GameManager and loads the game scene only if that
 * level is unlocked. backbtn returns to scene 0.
 */
using UnityEngine;

public class SelectioScript : MonoBehaviour
{
    int i;
    bool AllowtoenterScene = false;
    private GameObject pleaswait;
    string lockPrefix = "lock";
    void Start()
    {
        // GameObject.Find only finds active objects, so "Waite" must be active when the scene
        // starts. It is hidden at the end of Start and shown again by load.
        pleaswait = GameObject.Find("Waite");
        // Tracks 1 to 4 bounce to y 0.22 and tracks 5 to 8 to y -0.25. Their durations run from 1
        // to 2.5 seconds, so the tracks land one after another.
        iTween.MoveTo(GameObject.Find("Track1"), iTween.Hash("y", 0.22f, "time", 1f, "easeType", iTween.EaseType.easeInOutBounce));
        iTween.MoveTo(GameObject.Find("Track2"), iTween.Hash("y", 0.22f, "time", 1.2f, "easeType", iTween.EaseType.easeInOutBounce));
        iTween.MoveTo(GameObject.Find("Track3"), iTween.Hash("y", 0.22f, "time", 1.5f, "easeType", iTween.EaseType.easeInOutBounce));
        iTween.MoveTo(GameObject.Find("Track4"), iTween.Hash("y", 0.22f, "time", 1.7f, "easeType", iTween.EaseType.easeInOutBounce));
        iTween.MoveTo(GameObject.Find("Track5"), iTween.Hash("y", -0.25f, "time", 1.9f, "easeType", iTween.EaseType.easeInOutBounce));
        iTween.MoveTo(GameObject.Find("Track6"), iTween.Hash("y", -0.25f, "time", 2f, "easeType", iTween.EaseType.easeInOutBounce));
        iTween.MoveTo(GameObject.Find("Track7"), iTween.Hash("y", -0.25f, "time", 2.2f, "easeType", iTween.EaseType.easeInOutBounce));
        iTween.MoveTo(GameObject.Find("Track8"), iTween.Hash("y", -0.25f, "time", 2.5f, "easeType", iTween.EaseType.easeInOutBounce));

        Debug.Log("" + PlayerPrefs.GetInt("gamelevel",1));
        // For i from 1 to 8 with a saved level of 3, lock1 to lock3 are hidden and lock4 to lock8
        // are shown. Every lock object must start active, or Find returns null here.
        for (i = 1; i < 9; i++)
        {
            if (i <= PlayerPrefs.GetInt("gamelevel", 1))
            {
                GameObject.Find(lockPrefix + i).SetActive(false);
            }
            else
            {
                GameObject.Find(lockPrefix + i).SetActive(true);
                
            }
        }

        pleaswait.SetActive(false);

        showad();
    }

    void Update()
    {

    }

    void loadlevel()
    {

        // Level N+1 is stored before the check. A locked level leaves gamelevel changed but loads
        // nothing.
        GameManager.Instance.gamelevel = 1;
        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void loadlevel1()
    {

        GameManager.Instance.gamelevel = 2;

        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void loadlevel2()
    {

        GameManager.Instance.gamelevel = 3;

        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void loadlevel3()
    {

        GameManager.Instance.gamelevel = 4;

        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void loadlevel4()
    {

        GameManager.Instance.gamelevel = 5;

        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void loadlevel5()
    {

        GameManager.Instance.gamelevel = 6;

        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void loadlevel6()
    {

        GameManager.Instance.gamelevel = 7;

        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void loadlevel7()
    {

        GameManager.Instance.gamelevel = 8;

        if (GameManager.Instance.gamelevel <= PlayerPrefs.GetInt("gamelevel", 1))
        {
            load();
        }
    }
    void load()
    {
        pleaswait.SetActive(true);
       
        // The game is always scene index 2, whichever level was chosen. The "sound" object is
        // destroyed as that scene is requested.
        Application.LoadLevel(2);
        Destroy(GameObject.Find("sound"));
    }

    void showad()
    {
        // The counter picks between two ad networks. At 0 it shows AdMob, and after the increment
        // the next call at 1 shows Chartboost.
        if (GameManager.Instance.counterAdsselection % 2 == 0)
        {
            AdsHandler.Instance.ShowAdmobInterstitial();

        }
        else
        {
            AdsHandler.Instance.ShowChartboost();
        }
        GameManager.Instance.counterAdsselection++;
    }



    void backbtn()
    {
        Application.LoadLevel(0);
    }


}
