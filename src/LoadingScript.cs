/*
 * Loads a scene by build index in the background with activation held back. Update fills a bar and
 * a percent text from the load progress, then lets the scene switch in once the bar is full. Both
 * select methods hide the banner and show an interstitial through TumReklamlarınKombini, then call
 * OpenLevel. OpenLevel sets the OnLoad flag that Update waits on.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingScript : MonoBehaviour {
    public Image BackGround;
    public float loadingTime;
    public Image loadingBar;    
    public Text percent;
    public int Levelİndex;
     public AsyncOperation sceneLoadingOperation;
    public bool OnLoad;


	// Use this for initialization
	
	void Start () 
	{
        sceneLoadingOperation.allowSceneActivation = false;                
        loadingBar.fillAmount = 0;
       
       
	}
	
	// Update is called once per frame
	
	void Update () 
	{
        if (OnLoad)
        {
            if (loadingBar.fillAmount <= 1)
            {
                // Unity's progress stops at 0.9 while activation is held back, so the bar is full
                // when the load is.
                loadingBar.fillAmount = sceneLoadingOperation.progress / 0.9f;
            }
            // Exact equality works because a held load stops at exactly 0.9, and 0.9f / 0.9f is
            // exactly 1. At progress 0.45 the bar is at 0.5 and the text reads "50".
            if (loadingBar.fillAmount == 1)
            {
                sceneLoadingOperation.allowSceneActivation = true;
            }
            percent.text = (loadingBar.fillAmount * 100).ToString("f0");
        }
    }

    /// <summary>
    /// Takes the ad component from "MainCanvas"; InGameLevelİndexSelect is the same flow using
    /// "LevelManager".
    /// </summary>
    public void LevelİndexSelect(int index)
    {
        GameObject.Find("MainCanvas").GetComponent<TumReklamlarınKombini>().HideBanner();
        GameObject.Find("MainCanvas").GetComponent<TumReklamlarınKombini>().ShowInterstitial();
        Levelİndex = index;
        OpenLevel();
    }

    public void InGameLevelİndexSelect(int index)
    {
        GameObject.Find("LevelManager").GetComponent<TumReklamlarınKombini>().HideBanner();
        GameObject.Find("LevelManager").GetComponent<TumReklamlarınKombini>().ShowInterstitial();
        Levelİndex = index;
        OpenLevel();
    }
    public void OpenLevel()

    {
        // The load starts at once. Activation is turned off on the next line, so the scene waits
        // at 0.9 until Update lets it in.
        sceneLoadingOperation = Application.LoadLevelAsync(Levelİndex);
        sceneLoadingOperation.allowSceneActivation = false;
        OnLoad = true;
    }
}
