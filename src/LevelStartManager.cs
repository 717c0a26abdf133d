/*
 * Sets up each level when the scene starts. Awake spawns the saved car at SpawnPoint and hides the
 * Helper object. Start then branches on the saved "AcilacakHayaliBolum" value. At 30 or more, the
 * intro is ended at once, passenger UI is hidden, and a one-time info panel may open after 1.5
 * seconds; it pauses time until InfoPanelKapat resumes it. Below 30, StartObjects stay hidden
 * until LevelStart ends the intro after StartAnimTime seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class LevelStartManager : MonoBehaviour {

    public GameObject[] StartObjects;
    public float StartAnimTime;
    public GameObject StartAnimCam;
    public GameObject[] Arabalar;
    public Transform SpawnPoint;
	public GameObject SkipPanel;
    public GameObject Helper;
    public GameObject TrafficSystem;
    public GameObject InfoPanel;
    public Text InfoPanelText;


    // Use this for initialization
    void Awake ()
    {
        // Awake runs before Start, so the car exists and Helper is assigned before Start or
        // KontakCalistirildi use it.
        SpawnPlayerCar();

    }
	
	void Start () {
		if (PlayerPrefs.GetInt("AcilacakHayaliBolum") >= 40)
		{
            // Each panel showing raises this counter by one, so the panel opens on the first three
            // entries (counter 0, 1, 2) and stops once it reaches 3.
            if (PlayerPrefs.GetInt("BonusMapInfoPanelAcildi") != 3)
            {
                StartCoroutine(BonusMapDelay(1.5f));
            }
            AnimBitti();
            // GameObject.Find only returns active objects, so these three must still be active at
            // this point.
            GameObject.Find("MemnuniyetBarBase").SetActive(false);
            GameObject.Find("YolcuAvatar").SetActive(false);
            GameObject.Find("CheckPointBarBase").SetActive(false);
        }


        else if (PlayerPrefs.GetInt("AcilacakHayaliBolum") >= 30)
        {
            if (PlayerPrefs.GetInt("FreeRıdeInfoPanelAcildi") != 3)
            {
                StartCoroutine(FreeRıdeDelay(1.5f));
            }
            AnimBitti();
			GameObject.Find("MemnuniyetBarBase").SetActive(false);
			GameObject.Find("YolcuAvatar").SetActive(false);
            // Unlike the 40+ branch, the checkpoint bar is shown here.
            GameObject.Find("CheckPointBarBase").SetActive(true);
        }

        else
        {
            GameObject.Find("CheckPointBarBase").SetActive(false);
        for (int i = 0; i < StartObjects.Length; i++)
        {
            StartObjects[i].SetActive(false);
        }
		}
		// Runs in every branch; where AnimBitti already ran, the second call just sets the same
		// states again. WaitForSeconds uses scaled time, so if an info panel has paused time, this
		// wait stalls until the panel is closed.
		StartCoroutine(LevelStart(StartAnimTime));
        TrafficSystem.SetActive(true);



    }

    IEnumerator LevelStart(float StartAnimTime)
    {

        yield return new WaitForSeconds(StartAnimTime);
        AnimBitti();
    }

    IEnumerator InfoPanelKapat(float value)
    {
        yield return new WaitForSeconds(value);
        InfoPanelKapat();

    }

    IEnumerator FreeRıdeDelay(float value)
    {

        yield return new WaitForSeconds(value);
        int InfoPanelValue = PlayerPrefs.GetInt("FreeRıdeInfoPanelAcildi");
        InfoPanelValue++;
        PlayerPrefs.SetInt("FreeRıdeInfoPanelAcildi", InfoPanelValue);
        InfoPanel.SetActive(true);
        InfoPanelText.text = Language.Get("FreeRıdeInfoText");
        GameObject.Find("SettingsButton").GetComponent<Button>().interactable = false;
        // Time stays frozen until InfoPanelKapat sets it back to 1, and the settings button stays
        // disabled until then.
        Time.timeScale = 0;

    }

    IEnumerator BonusMapDelay(float value)
    {

        yield return new WaitForSeconds(value);
        int InfoPanelValue = PlayerPrefs.GetInt("BonusMapInfoPanelAcildi");
        InfoPanelValue++;
        PlayerPrefs.SetInt("BonusMapInfoPanelAcildi", InfoPanelValue);
        InfoPanel.SetActive(true);
        InfoPanelText.text = Language.Get("BonusMapInfoPanelText");
        GameObject.Find("SettingsButton").GetComponent<Button>().interactable = false;
        Time.timeScale = 0;

    }

    /// <summary>
    /// Switches from the intro camera to the gameplay objects and hides the skip panel. It is
    /// public, so it can also be called from outside this class.
    /// </summary>
    public void AnimBitti ()
    {
        StartAnimCam.SetActive(false);

        for (int i =0; i < StartObjects.Length; i++)
        {
             StartObjects[i].SetActive(true);
        }
		SkipPanel.SetActive(false);
    }

    public void SpawnPlayerCar()
    {
        // The saved "KayıtlıArabaIndex" must be a valid index into Arabalar; an unset key reads as
        // 0, the first car.
        GameObject Arac = Instantiate(Arabalar[PlayerPrefs.GetInt("KayıtlıArabaIndex")], SpawnPoint.position, SpawnPoint.rotation);
        Arac.transform.parent = SpawnPoint;
        // The search runs after the car is instantiated, so a "Helper" object inside the new car
        // can be found; any inspector value of Helper is overwritten.
        Helper = GameObject.Find("Helper");
        Helper.SetActive(false);

    }

    public void KontakCalistirildi ()
    {
        // At 40 or more Helper stays hidden; otherwise it is shown.
        if (PlayerPrefs.GetInt("AcilacakHayaliBolum") >= 40)
        {
            return;
        }
        else
        {
            Helper.SetActive(true);
        }
        

    }

    /// <summary>
    /// Undoes what the info panel coroutines set: re-enables the settings button and restores
    /// normal time.
    /// </summary>
    public void InfoPanelKapat ()
    {
        GameObject.Find("SettingsButton").GetComponent<Button>().interactable = true;
        InfoPanel.SetActive(false);
        Time.timeScale = 1;

    }
}
