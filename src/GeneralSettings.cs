/*
 * Runs the settings side of the main menu. On the very first launch, Awake writes default
 * progress, car upgrades, totals and volume into PlayerPrefs and shows the landing panel. On later
 * launches it restores the saved volume, quality level and gift-button states. Start then fills
 * every translated label, the money balance and the lifetime stats that the end of each round adds
 * to. The other public methods are UI callbacks that change volume, quality, control scheme or
 * language, open the gift links, toggle the menu buttons, or quit.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GeneralSettings : MonoBehaviour {
    [Header("GeneralPanels")]
    public Button[] ActivePassiveButtons;
    public Text TotalParaText;
    public GameObject LandingPanel;
    public Slider LandingPageSoundSlider;
    public Slider SettingsSoundSlider;
    [Header("GiftPanel")]
    public Button FacebookLike;
    public Button TwitterLike;
    public Button FearDownload;
    public Button RateUs;
    [Header("StatsTexts")]
    public Text[] StatTexts;
    [Header("LocalizationTexts")]
    public Text[] CeviriTextleri;
    string Metin;

    void Awake() {
        // A fresh PlayerPrefs reads 0 here, and FirstOpen stores 1, so this branch runs only until
        // the saved data is cleared. On that first run the restores are skipped: FirstOpen sets
        // the volume itself, and no gift flag exists yet.
        if (PlayerPrefs.GetInt("FirstOpen") != 1) {
            FirstOpen();
            LandingPanel.SetActive(true);
        }
        else {
            SettingsSoundSlider.value = PlayerPrefs.GetFloat("SoundValue");
            AudioListener.volume = PlayerPrefs.GetFloat("SoundValue");
            // QualityLevelIndex reads 0 if it was never saved, which selects the first quality
            // level.
            GraphicSettings(PlayerPrefs.GetInt("QualityLevelIndex"));
            GiftPanelControl();
        }
    }

    void Start() {
        // Translations are filled first, then the balance and stats. All three read PlayerPrefs
        // keys that Awake has already set.
        CevirileriYap();
        MevcutPara();
        StatsControl();
    }

    public void DiliDegistir(string Dil) {
        // Switches the active language, then refills every translated label with strings from the
        // new language.
        Language.SwitchLanguage(Dil);
        CevirileriYap();
    }

    public void CevirileriYap() {
        // Each CeviriTextleri slot is tied to a fixed string key by its index, so the inspector
        // order of the array must match this table, and inserting a text shifts every key after
        // it. Metin is a field, so an index past 65 falls to default and gets the string of the
        // slot before it.
        for (int i = 0; i < CeviriTextleri.Length; i++) {
            switch (i) {
                case 0://Ana Menü
                    Metin = Language.Get("FreeRideText");
                    break;
                case 1:
                    Metin = Language.Get("GarajText");
                    break;
                case 2:
                    Metin = Language.Get("BonusMapText");
                    break;
                case 3:
                    Metin = Language.Get("CareerText");
                    break;
                case 4:
                    Metin = Language.Get("StatsText");
                    break;
                case 5:
                    Metin = Language.Get("YesText");
                    break;
                case 6:
                    Metin = Language.Get("NoText");
                    break;
                case 7:
                    Metin = Language.Get("WarningText");
                    break;
                case 8:
                    Metin = Language.Get("LoadingText");
                    break;
                case 9:
                    Metin = Language.Get("ControlsText");
                    break;
                case 10://Settings Paneli
                    Metin = Language.Get("GraphicsSoundsText");
                    break;
                case 11:
                    Metin = Language.Get("LanguagesText");
                    break;
                case 12:
                    Metin = Language.Get("BackToMenuText");
                    break;
                case 13:
                    Metin = Language.Get("GraphicsText");
                    break;
                case 14:
                    Metin = Language.Get("SoundText");
                    break;
                case 15:
                    Metin = Language.Get("LowQualityText");
                    break;
                case 16:
                    Metin = Language.Get("MediumQualityText");
                    break;
                case 17:
                    Metin = Language.Get("HighQualityText");
                    break;
                case 18:
                    Metin = Language.Get("SettingsText");
                    break;
                case 19:
                    Metin = Language.Get("BackText");
                    break;
                case 20://Stats Paneli
                    Metin = Language.Get("DrivedDistanceText");
                    break;
                case 21:
                    Metin = Language.Get("PlayTimeText");
                    break;
                case 22:
                    Metin = Language.Get("EarnedXpText");
                    break;
                case 23:
                    Metin = Language.Get("EarnedMoneyText");
                    break;
                case 24:
                    Metin = Language.Get("BackText");
                    break;
                case 25://Career Paneli
                    Metin = Language.Get("StatsText");
                    break;
                case 26:
                    Metin = Language.Get("BackText");
                    break;
                // Slots 26 to 28 share the back key, 29 to 31 share GoToGarajText, and 32 to 44
                // share LevelsRequiredText, so one key can feed several labels.
                case 27:
                    Metin = Language.Get("BackText");
                    break;
                case 28:
                    Metin = Language.Get("BackText");
                    break;
                case 29:
                    Metin = Language.Get("GoToGarajText");
                    break;
                case 30:
                    Metin = Language.Get("GoToGarajText");
                    break;
                case 31:
                    Metin = Language.Get("GoToGarajText");
                    break;
                case 32:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 33:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 34:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 35:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 36:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 37:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 38:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 39:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 40:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 41:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 42:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 43:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 44:
                    Metin = Language.Get("LevelsRequiredText");
                    break;
                case 45://Garaj Paneli
                    Metin = Language.Get("BackText");
                    break;
                case 46:
                    Metin = Language.Get("SelectText");
                    break;
                case 47:
                    Metin = Language.Get("BuyText");
                    break;
                case 48:
                    Metin = Language.Get("PlayText");
                    break;
                case 49:
                    Metin = Language.Get("WeightHeaderText");
                    break;
                case 50:
                    Metin = Language.Get("PriceHeaderText");
                    break;
                case 51:
                    Metin = Language.Get("SpeedText");
                    break;
                case 52:
                    Metin = Language.Get("BrakesText");
                    break;
                case 53:
                    Metin = Language.Get("ControlsText");
                    break;
                case 54:
                    Metin = Language.Get("UpgradeText");
                    break;
                case 55:
                    Metin = Language.Get("UpgradeText");
                    break;
                case 56:
                    Metin = Language.Get("UpgradeText");
                    break;
                case 57://Hediye Paneli
                    Metin = Language.Get("LikeUsText");
                    break;
                case 58:
                    Metin = Language.Get("FollowUsText");
                    break;
                case 59:
                    Metin = Language.Get("DownloadText");
                    break;
                case 60:
                    Metin = Language.Get("RateUsText");
                    break;
                case 61:
                    Metin = Language.Get("WatchVideoText");
                    break;
                case 62:
                    Metin = Language.Get("BackText");
                    break;
                case 63:
                    Metin = Language.Get("LanguagesText");
                    break;
                case 64:
                    Metin = Language.Get("SoundText");
                    break;
                case 65:
                    Metin = Language.Get("OkeyText");
                    break;
                default:
                    break;
            }
            // Every slot is assigned here, including those that fell to default.
            CeviriTextleri[i].text = Metin;
        }
    }




    public void StatsControl() {
        // StatTexts is positional: 0 money, 1 play time, 2 XP and 3 distance. These match the keys
        // added to at the end of a round.
        StatTexts[0].text = PlayerPrefs.GetInt("TotalPara").ToString();

        int deger = PlayerPrefs.GetInt("TotalSure");
        string time = string.Empty;
        // TotalSure holds seconds and is split into hh:mm:ss, so 3725 becomes 01:02:05.
        time += (deger / 3600).ToString("00") + ":";
        deger -= (deger / 3600) * 3600;
        time += (deger / 60).ToString("00") + ":";
        time += (deger % 60).ToString("00");

        StatTexts[1].text = time;
        StatTexts[2].text = PlayerPrefs.GetInt("TotalXp").ToString();
        // The division happens between ints before the conversion to float, so only whole
        // kilometres show: a stored 2500 reads "2 Km".
        float toplamKm = PlayerPrefs.GetInt("TotalKm") / 1000;
        StatTexts[3].text = toplamKm.ToString() + " Km";
    }

    public void GiftPanelControl() {
        // A flag of 1 means that link was already opened, so its button stays disabled. Nothing
        // here sets a flag back to 0.
        if (PlayerPrefs.GetInt("FacebookLike") == 1) {
            FacebookLike.interactable = false;
        }
        if (PlayerPrefs.GetInt("TwitterLike") == 1) {
            TwitterLike.interactable = false;
        }
        if (PlayerPrefs.GetInt("FearDownload") == 1) {
            FearDownload.interactable = false;
        }
        if (PlayerPrefs.GetInt("RateUs") == 1) {
            RateUs.interactable = false;
        }
    }

    public void OpenURL(int Index) {
        // Index matches the gift button. Each case opens its page and sets that button's flag, so
        // the GiftPanelControl call below disables the button.
        switch (Index) {
            case 0:
                Application.OpenURL("https://social.example/studio-official/");
                PlayerPrefs.SetInt("FacebookLike", 1);
                break;
            case 1:
                Application.OpenURL("https://microblog.example/studio_official");
                PlayerPrefs.SetInt("TwitterLike", 1);
                break;
            case 2:
                Application.OpenURL("market://details?id=com.example.partnergame");
                PlayerPrefs.SetInt("FearDownload", 1);
                break;
            case 3:
                Application.OpenURL("market://details?id=com.example.taxigame");
                PlayerPrefs.SetInt("RateUs", 1);
                break;

            default:
                break;
        }
        GiftPanelControl();
        // Every call adds 500 to Para and refreshes the balance label right away.
        int playermoney = PlayerPrefs.GetInt("Para");
        playermoney += 500;
        PlayerPrefs.SetInt("Para", playermoney);
        MevcutPara();
    }

    public void MevcutPara() {
        int playermoney = PlayerPrefs.GetInt("Para");
        TotalParaText.text = playermoney.ToString() + "$";
    }

    public void ButtonlariKapat() {
        // Locks all menu buttons in ActivePassiveButtons together; ButtonlariAc opens them again.
        for (int i = 0; i < ActivePassiveButtons.Length; i++) {
            ActivePassiveButtons[i].interactable = false;
        }
    }

    public void ButtonlariAc() {
        for (int i = 0; i < ActivePassiveButtons.Length; i++) {
            ActivePassiveButtons[i].interactable = true;
        }
    }

    public void ExitGame() {
        Application.Quit();
    }
    public void StoreAc() {
        Application.OpenURL("market://dev?id=DEVELOPER_ID");
    }


    public void FirstOpen() {
        // The Speed, Brakes and Controls upgrade levels start at 1 for keys Car0 to Car6.
        for (int i = 0; i < 7; i++) {
            string aracNokey = "Car" + i.ToString();
            PlayerPrefs.SetInt(aracNokey + "Speed", 1);
            PlayerPrefs.SetInt(aracNokey + "Brakes", 1);
            PlayerPrefs.SetInt(aracNokey + "Controls", 1);
        }
        LandingPageSoundSlider.value = 1f;

        PlayerPrefs.SetFloat("SoundValue", 1f);
        PlayerPrefs.SetInt("MevcutBolumIndex", 0);
        PlayerPrefs.SetInt("CurrentPlayerLevel", 0);
        PlayerPrefs.SetInt("CurrentPlayerExperinces", 0);
        PlayerPrefs.SetString("LastBonusMapActive", "0");
        // Only AracNo0 starts as "1"; the other AracNo entries start as "0".
        PlayerPrefs.SetString("AracNo0", "1");
        PlayerPrefs.SetString("AracNo1", "0");
        PlayerPrefs.SetString("AracNo2", "0");
        PlayerPrefs.SetString("AracNo3", "0");
        PlayerPrefs.SetString("AracNo4", "0");
        PlayerPrefs.SetString("AracNo5", "0");
        PlayerPrefs.SetString("AracNo6", "0");
        PlayerPrefs.SetString("AracNo7", "0");
        // Setting FirstOpen to 1 is what keeps Awake from running this method again.
        PlayerPrefs.SetInt("FirstOpen", 1);
        // Lifetime totals start at zero. The end-of-round saving adds to these keys, and
        // StatsControl displays them.
        PlayerPrefs.SetInt("TotalPara", 0);
        PlayerPrefs.SetInt("TotalSure", 0);
        PlayerPrefs.SetInt("TotalXp", 0);
        PlayerPrefs.SetInt("TotalKm", 0);
        PlayerPrefs.SetInt("FreeRıdeInfoPanelAcildi", 0);
        PlayerPrefs.SetInt("BonusMapInfoPanelAcildi", 0);


    }

    public void SoundVolume(float value) {
        // Applies the volume at once and saves it, so Awake restores it on the next launch.
        AudioListener.volume = value;
        PlayerPrefs.SetFloat("SoundValue", value);
    }

    public void GraphicSettings(int value) {
        // value is a QualitySettings level index. It is saved so Awake reapplies it on later
        // launches.
        QualitySettings.SetQualityLevel(value);
        PlayerPrefs.SetInt("QualityLevelIndex", value);
    }

    public void ControlSettings(int value) {
        // Only stores ControlIndex; this method does not apply it.
        PlayerPrefs.SetInt("ControlIndex", value);
    }
}
