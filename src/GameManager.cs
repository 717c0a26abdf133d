/*
 * Drives the level-select menu from progress stored in PlayerPrefs. Start first updates the
 * player's level and XP bar, raising the level while the stored XP covers the current threshold.
 * Only then does it set which buttons are open, because the unlocks depend on the level just
 * computed. Career levels open up to MevcutBolumIndex, free-ride maps open one per 3 player levels
 * and bonus maps one per 10, and each locked entry shows its lock overlay. The two
 * SiradakiBolumInfoAl methods record which level to load next.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour {
    [Header("Level Unlock")]
    public Button[] SeviyeButtonlari;
    public GameObject[] SeviyeKilitleri;
    public Button[] FreeRideButtonlari;
    public GameObject[] FreeRideSeviyeKilitleri;
    public Button[] BonusMapButtonlari;
    public GameObject[] BonusMapSeviyeKilitleri;
    [Header("Level")]
    public Image ExperincesBar;
    public Text ExperincesText;
    public Text CurrentLevelText;
    public int[] LevelExperinces;
    public int CurrentPlayerExperinces;
    public int CurrentPlayerLevel;
    public TumReklamlarınKombini Ads;

    void Start() {
        LevelBilgileriniDoldur();
        BolumButtonlarininKontrolu();
    }

    void BolumButtonlarininKontrolu() {
        int MevcutBolumIndex = PlayerPrefs.GetInt("MevcutBolumIndex");
        // Opens career buttons 0..MevcutBolumIndex and locks the rest. MevcutBolumIndex must be
        // less than SeviyeButtonlari.Length here.
        for (int i = 0; i <= MevcutBolumIndex; i++) {
            SeviyeButtonlari[i].interactable = true;
            SeviyeKilitleri[i].SetActive(false);

        }

        for (int i = MevcutBolumIndex + 1; i < SeviyeButtonlari.Length; i++) {
            SeviyeButtonlari[i].interactable = false;
            SeviyeKilitleri[i].SetActive(true);
        }



        CurrentPlayerLevel = PlayerPrefs.GetInt("CurrentPlayerLevel");
        // Integer division unlocks one free-ride map for every 3 levels. Level 7 opens entries
        // 0..2, and level 30 opens every entry there is.
        for (int i = 0; i <= CurrentPlayerLevel / 3; i++) {
            // The bound check lets the player level go beyond what the map count needs without
            // indexing past the arrays.
            if (i < FreeRideButtonlari.Length) {

                FreeRideButtonlari[i].interactable = true;
                FreeRideSeviyeKilitleri[i].SetActive(false);
            }
        }

        for (int i = CurrentPlayerLevel / 3 + 1; i < FreeRideButtonlari.Length; i++) {
            FreeRideButtonlari[i].interactable = false;
            FreeRideSeviyeKilitleri[i].SetActive(true);
        }

        // Same rule as free-ride, with 10 levels per bonus map: level 25 opens entries 0..2, while
        // level 9 opens only entry 0.
        for (int i = 0; i <= CurrentPlayerLevel / 10; i++) {
            if (i < BonusMapButtonlari.Length) {

                BonusMapButtonlari[i].interactable = true;
                BonusMapSeviyeKilitleri[i].SetActive(false);
            }
        }

        for (int i = CurrentPlayerLevel / 10 + 1; i < BonusMapButtonlari.Length; i++) {
            BonusMapButtonlari[i].interactable = false;
            BonusMapSeviyeKilitleri[i].SetActive(true);

        }
    }



    void LevelBilgileriniDoldur() {
        CurrentPlayerLevel = PlayerPrefs.GetInt("CurrentPlayerLevel");

        CurrentLevelText.text = "Lv " + CurrentPlayerLevel.ToString();
        CurrentPlayerExperinces = PlayerPrefs.GetInt("CurrentPlayerExperinces");
        if (CurrentPlayerLevel < 30) {



            // Up to 17500 XP, the bar shows XP against the current level's threshold, so
            // LevelExperinces needs an entry for that level. Above 17500, the text is pinned to
            // 17500 and the bar is full.
            if (CurrentPlayerExperinces <= 17500) {
                ExperincesText.text = CurrentPlayerExperinces.ToString() + "/" + LevelExperinces[CurrentPlayerLevel].ToString();
                ExperincesBar.fillAmount = (float)CurrentPlayerExperinces / (float)LevelExperinces[CurrentPlayerLevel];
            }
            else {
                ExperincesText.text = "17500 / " + LevelExperinces[29].ToString();
                ExperincesBar.fillAmount = 1f;
            }


        }


        else if (CurrentPlayerLevel >= 30) {
            // Shows the same display as below level 30. The only difference is that LevelKontrolEt
            // no longer raises the level.
            if (CurrentPlayerExperinces <= 17500) {
                ExperincesText.text = CurrentPlayerExperinces.ToString() + "/" + LevelExperinces[CurrentPlayerLevel].ToString();
                ExperincesBar.fillAmount = (float)CurrentPlayerExperinces / (float)LevelExperinces[CurrentPlayerLevel];
            }
            else {
                ExperincesText.text = "17500 / " + LevelExperinces[29].ToString();
                ExperincesBar.fillAmount = 1f;
            }
        }
        // LevelKontrolEt calls back into this method after a level-up, so the two recurse until XP
        // is below the threshold or level 30 is reached. Example: with thresholds of 1000 at level
        // 2 and 1200 at level 3, 2300 XP gives level 3 with 1300 XP, then level 4 with 100 XP.
        LevelKontrolEt();
    }

    void LevelKontrolEt() {
        if (CurrentPlayerLevel < 30) {
            // Leftover XP carries over into the next level, and both values are saved before the
            // display is redrawn.
            if (CurrentPlayerExperinces >= LevelExperinces[CurrentPlayerLevel]) {
                CurrentPlayerExperinces -= LevelExperinces[CurrentPlayerLevel];
                PlayerPrefs.SetInt("CurrentPlayerExperinces", CurrentPlayerExperinces);
                CurrentPlayerLevel += 1;
                PlayerPrefs.SetInt("CurrentPlayerLevel", CurrentPlayerLevel);
                LevelBilgileriniDoldur();

            }

        }
    }
    public void XpEkle() {
        // Adds a fixed 500 XP. The XP text is redrawn only if this causes a level-up, since
        // LevelKontrolEt refreshes the display only then. The buttons are then rechecked for new
        // unlocks.
        CurrentPlayerExperinces += 500;
        PlayerPrefs.SetInt("CurrentPlayerExperinces", CurrentPlayerExperinces);
        LevelKontrolEt();
        BolumButtonlarininKontrolu();
    }

    public void SiradakiBolumInfoAl(int info) {
        // Stores the chosen level in AcilacakHayaliBolum. MevcutBolumIndex only ever rises, so
        // picking an earlier level keeps later ones open.
        PlayerPrefs.SetInt("AcilacakHayaliBolum", info);
        int guncelbolum = PlayerPrefs.GetInt("MevcutBolumIndex");
        if (info > guncelbolum) {
            PlayerPrefs.SetInt("MevcutBolumIndex", info);
        }


    }

    public void SıradakiBolumInfoAlBonusFree(int info) {
        // Free-ride and bonus choices store the level to load but leave MevcutBolumIndex
        // unchanged. They then hide the banner ad and show an interstitial.
        PlayerPrefs.SetInt("AcilacakHayaliBolum", info);
        Ads.HideBanner();
        Ads.ShowInterstitial();
    }

}
