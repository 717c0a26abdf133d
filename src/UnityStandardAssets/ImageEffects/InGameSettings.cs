/*
 * Handles the in-level pause menu, settings and end screen. Awake sets the translated texts, hides
 * the banner, resets time and restores volume. Start applies the saved slider, control and quality
 * values. Escape or OnMenuStatusChange toggles pause using m_Paused and blurs the camera. Quest
 * managers call BolumBitti with a result code; it locks the car and settings, sets the buttons and
 * message, records OyunSonuDurum for RestartLevel, and mutes audio after two seconds. GetNextLevel
 * stores the index that OpenNextLevel loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
namespace UnityStandardAssets.ImageEffects
{   
    public class InGameSettings : MonoBehaviour {

		public RCC_MobileButtons Controller;		
		public Text BitisMesajı;
		public Button NextLevelButton;
		
        private bool m_Paused;


        public GameObject InGameMenu;
        public GameObject SettingsMenu;
        public int ControlIndex;
        public GameObject CameraBlur;
        public TumReklamlarınKombini CallAds;
        public GameObject LoadingScreen;
		public Slider SettingsSoundSlider;
        public int NextLevelIndex;
        public GameObject DoubleCreditButton;
        public AudioClip[] BolumBitisSesleri;
        public Text[] CeviriTextleri;
        public int OyunSonuDurum;
        string Metin;
		
        void Awake()
        {
			
			SetLanguage();
            CallAds.HideBanner();
            // Time.timeScale carries over between scenes, so a load started while paused would
            // otherwise begin frozen.
            Time.timeScale = 1f;

            // The menu's FirstOpen saves a volume of 1 on the first start, before any level loads.
            AudioListener.volume = PlayerPrefs.GetFloat("SoundValue");
            

            // CameraBlur is replaced by the object named "Camera", and becomes null if no such
            // object exists.
            CameraBlur = GameObject.Find("Camera");
           
           
        }
        // Use this for initialization
        void Start ()
        {
			SettingsSoundSlider.value = PlayerPrefs.GetFloat("SoundValue");
            ControlIndex = PlayerPrefs.GetInt("ControlIndex");
            ControlChange(ControlIndex);
            GraphicSettings(PlayerPrefs.GetInt("QualityLevelIndex"));
          
       
        }

        void SetLanguage()
        {
            // The position of each text in CeviriTextleri decides its key, so the array order must
            // match cases 0 to 16. Any index above 16 keeps the previous Metin.
            for (int i = 0; i < CeviriTextleri.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        Metin = Language.Get("OkeyText");
                        break;
                    case 1:
                        Metin = Language.Get("ResumeText");
                        break;
                    case 2:
                        Metin = Language.Get("RestartText");
                        break;
                    case 3:
                        Metin = Language.Get("SettingsText");
                        break;
                    case 4:
                        Metin = Language.Get("BackToMenuText");
                        break;
                    case 5:
                        Metin = Language.Get("LowQualityText");
                        break;
                    case 6:
                        Metin = Language.Get("MediumQualityText");
                        break;
                    case 7:
                        Metin = Language.Get("HighQualityText");
                        break;
                    case 8:
                        Metin = Language.Get("ControlsText");
                        break;
                    case 9:
                        Metin = Language.Get("GraphicsText");
                        break;
                    case 10:
                        Metin = Language.Get("SoundText");
                        break;
                    case 11:
                        Metin = Language.Get("BackText");
                        break;
                    case 12:
                        Metin = Language.Get("BackToMenuText");
                        break;
                    case 13:
                        Metin = Language.Get("RestartText");
                        break;
                    case 14:
                        Metin = Language.Get("NextLevelText");
                        break;
                    case 15:
                        Metin = Language.Get("RewardedVideoText");
                        break;
                    case 16:
                        Metin = Language.Get("LoadingText");
                        break;

                    default:
                        break;
                }
            CeviriTextleri[i].text = Metin;
            }
        }

        public void GraphicSettings(int index)
        {
            QualitySettings.SetQualityLevel(index);
            PlayerPrefs.SetInt("QualityLevelIndex", index);           
        }
        
       void MenuOn()
        {
            CallAds.ShowBanner();
            m_Paused = true;
            InGameMenu.SetActive(true);
            // BlurOpenOff toggles rather than sets, so MenuOn and MenuOff must alternate for the
            // blur to match the menu.
            BlurOpenOff();

        }

        public void MenuOff()
        {
            
            m_Paused = false;
            InGameMenu.SetActive(false);
            SettingsMenu.SetActive(false);
            BlurOpenOff();
            CallAds.HideBanner();
        }

        public void OnMenuStatusChange()

        {if (!m_Paused)
            {
                MenuOn();
                // Time is frozen while the menu is open and restored to 1 when it closes.
                Time.timeScale = 0f;
            }
            else
            {                
                MenuOff();
                Time.timeScale = 1f;

            }
        }

        public void BackToMainMenu()
        {
            CallAds.HideBanner();
            Application.LoadLevel(0);
        }

        public void OpenSettingsMenu()
        {
            SettingsMenu.SetActive(true);
        }

        public void CloseSettingsMenu()
        {
            SettingsMenu.SetActive(false);


        }
        public void ControlChange(int index)
        {            
            Controller.ChangeController(index);
            PlayerPrefs.SetInt("ControlIndex", index);
        }

        public void SoundVolume(float value)
        {
            AudioListener.volume = value;
            PlayerPrefs.SetFloat("SoundValue", value);
        }

        public void RestartCurrentLevel()

        {
            CallAds.HideBanner();
            CallAds.ShowInterstitial();
            Application.LoadLevel(Application.loadedLevel);
        }

        public void GetNextLevel(int value)
        {
            NextLevelIndex = value;
        }

        public void RestartLevel()
        {
            CallAds.HideBanner();
            CallAds.ShowInterstitial();
            // For levels below 30, a failed run reloads as it is. After a win, LevelBitti has
            // already saved the next value, so the value is lowered by one before the reload; a
            // saved 13 becomes 12.
            if (PlayerPrefs.GetInt("AcilacakHayaliBolum") < 30)
            {
                if (OyunSonuDurum == 0)
                {
                    RestartCurrentLevel();
                }
                else
                {
                    int LevelIndex = PlayerPrefs.GetInt("AcilacakHayaliBolum");
                    LevelIndex--;
                    PlayerPrefs.SetInt("AcilacakHayaliBolum", LevelIndex);
                    Application.LoadLevel(Application.loadedLevel);
                }
            }


            else if (PlayerPrefs.GetInt("AcilacakHayaliBolum") >= 30)
            {
                // Levels at 30 or more reload without changing the saved value.
                Application.LoadLevel(Application.loadedLevel);
            }
            
           
        }

        public void OpenNextLevel()
        {
            LoadingScreen.SetActive(true);
            // NextLevelIndex stays 0 unless GetNextLevel was called earlier.
            LoadingScreen.GetComponent<LoadingScript>().InGameLevelİndexSelect(NextLevelIndex);
        }

        void Update()
        {
            if (Input.GetKeyUp(KeyCode.Escape))
            {
                OnMenuStatusChange();
            }
        }

        public void BlurOpenOff()
        {

            if(CameraBlur != null)
            {
                // Flips the Blur component's current state; does nothing when no "Camera" object
                // was found in Awake.
                if (!CameraBlur.GetComponent<Blur>().enabled)
                {
                    CameraBlur.GetComponent<Blur>().enabled = true;
                     }
                else
                    {
                     CameraBlur.GetComponent<Blur>().enabled = false;
                     }
                  }
    
         
           }

        public void BolumBitti(int Basari)
        {
            // Needs an object tagged "PlayerCar" with RCC_CarControllerV3.
            GameObject.FindWithTag("PlayerCar").GetComponent<RCC_CarControllerV3>().canControl = false;
            GameObject.Find("SettingsButton").GetComponent<Button>().interactable = false;
            // Turns the blur on directly instead of toggling it, so CameraBlur must be set here.
            CameraBlur.GetComponent<Blur>().enabled = true;
            
            // Code 0 is a failure. Code 1 is a success with a next level. Code 2 is a success
            // without one. Code 3 also disables restart. Any other value only locks controls and
            // mutes audio.
            switch (Basari)
            {
                case 0:
                    GetComponent<AudioSource>().PlayOneShot(BolumBitisSesleri[0]);
                    DoubleCreditButton.SetActive(false);
                    NextLevelButton.interactable = false;
                    BitisMesajı.text = Language.Get("GameOverText");
                    OyunSonuDurum = 0;
                    break;


                case 1:
                    GetComponent<AudioSource>().PlayOneShot(BolumBitisSesleri[1]);
                    DoubleCreditButton.SetActive(true);
                    NextLevelButton.interactable = true;
                    BitisMesajı.text = Language.Get("CongratulationsText");
                    OyunSonuDurum = 1;
                    break;

                case 2:
                    GetComponent<AudioSource>().PlayOneShot(BolumBitisSesleri[1]);
                    DoubleCreditButton.SetActive(true);
                    NextLevelButton.interactable = false;
                    BitisMesajı.text = Language.Get("CongratulationsText");
                    OyunSonuDurum = 1;
					
                    break;
                    
                case 3:
                    GetComponent<AudioSource>().PlayOneShot(BolumBitisSesleri[1]);
                    DoubleCreditButton.SetActive(true);
                    NextLevelButton.interactable = false;
                    GameObject.Find("RestartButton").GetComponent<Button>().interactable = false;
                    BitisMesajı.text =Language.Get("CongratulationsText");
                    OyunSonuDurum = 1;
					
                    break;
            }
            
            // WaitForSeconds uses scaled time, and BolumBitti does not pause, so audio is muted
            // two seconds later.
            StartCoroutine(SesiKapat(2f));
        }
        IEnumerator SesiKapat(float Bekleme)
        {
            yield return new WaitForSeconds(Bekleme);
            // The volume is not saved, so "SoundValue" keeps the player's setting, and the next
            // scene's Awake restores it.
            AudioListener.volume = 0f;
           
        }
    }
}
