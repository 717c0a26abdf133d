/*
 * These tests check the main menu in scene 0: the player level and experience display, map
 * unlocking, map choice and loading, first-run defaults, saved settings, language switching, stats
 * and the gift buttons. Most tests set PlayerPrefs first and then load scene 0, because the menu
 * reads those prefs when it starts. The GameManager and GeneralSettings on MainCanvas are reached
 * by console calls, and the tests read their button and text arrays directly.
 */
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest {
    static GameManager Menu => Find<GameManager>("MainCanvas");
    static GeneralSettings Settings => Find<GeneralSettings>("MainCanvas");

    /// <summary>
    /// FirstOpen 1 marks a return visit, so the menu skips its first-run defaults and keeps the
    /// level and experience set here.
    /// </summary>
    static void LaterStart(int level, int experience) {
        PlayerPrefs.SetInt("FirstOpen", 1);
        PlayerPrefs.SetInt("CurrentPlayerLevel", level);
        PlayerPrefs.SetInt("CurrentPlayerExperinces", experience);
    }

    [Fact]
    public void MenuShowsLevelAndExperience() {
        // At level 2 the threshold is 2000, so 700 experience fills the bar to 700 / 2000 = 0.35.
        LaterStart(2, 700);
        Load(0);
        Assert.Equal("Lv 2", Text("CurrentLevelText"));
        Assert.Equal("700/2000", Text("ExperincesText"));
        Assert.Equal(0.35f, Find<Image>("ExperincesBar").fillAmount, 3);
    }

    [Fact]
    public void LevelUpKeepsTheSurplusThroughSeveralLevels() {
        // Starting from level 0, the first 1000 is spent on level 0 and the next 1500 on level 1.
        // That leaves level 2 with 200 of 2000. Thresholds rise by 500 per level.
        LaterStart(0, 1000 + 1500 + 200);
        Load(0);
        Assert.Equal(2, Pref("CurrentPlayerLevel"));
        Assert.Equal(200, Pref("CurrentPlayerExperinces"));
        Assert.Equal("200/2000", Text("ExperincesText"));

        // Four calls together add 2000. The 200 already held plus 2000 fill level 2's 2000 and
        // leave 200 toward level 3's 2500. Level 3 also unlocks free-ride map 1.
        for (int i = 0; i < 4; i++) Play("call MainCanvas GameManager XpEkle");
        Assert.Equal("Lv 3", Text("CurrentLevelText"));
        Assert.Equal("200/2500", Text("ExperincesText"));
        Assert.True(Menu.FreeRideButtonlari[1].interactable);
    }

    [Fact]
    public void ExperienceIsCappedAbove17500AndLevel30IsTheTop() {
        // At level 30 the experience shown is capped at 17500 and the bar is full.
        LaterStart(30, 20000);
        Load(0);
        Assert.Equal("17500 / 15500", Text("ExperincesText"));
        Assert.Equal(1f, Find<Image>("ExperincesBar").fillAmount);

        // 16500 exceeds the 16000 shown as the level 30 threshold, yet the level stays 30 and the
        // pref is not reduced.
        LaterStart(30, 16500);
        Load(0);
        Assert.Equal("16500/16000", Text("ExperincesText"));
        Assert.Equal(30, Pref("CurrentPlayerLevel"));
    }

    [Fact]
    public void MapsUnlockByCareerIndexAndPlayerLevel() {
        // Career index 4 opens career buttons 0 to 4, and from 5 onward each carries a lock.
        // Player level 7 opens free-ride maps up to 2 and bonus map 0.
        LaterStart(7, 0);
        PlayerPrefs.SetInt("MevcutBolumIndex", 4);
        Load(0);
        Play("activate CareerPanel", "activate FreeRidePanel");
        Assert.True(Menu.SeviyeButtonlari[4].interactable);
        Assert.Null(GameObject.Find("CareerLock4"));
        Assert.False(Menu.SeviyeButtonlari[5].interactable);
        Assert.NotNull(GameObject.Find("CareerLock29"));
        Assert.True(Menu.FreeRideButtonlari[2].interactable);
        Assert.False(Menu.FreeRideButtonlari[3].interactable);
        Assert.NotNull(GameObject.Find("FreeRideLock3"));
        Assert.True(Menu.BonusMapButtonlari[0].interactable);
        Assert.False(Menu.BonusMapButtonlari[1].interactable);

        // Choosing 3 sets the next level choice but leaves the higher career index 4 alone.
        // Choosing 6 raises the index to 6.
        Play("call MainCanvas GameManager SiradakiBolumInfoAl 3");
        Assert.Equal(3, Pref("AcilacakHayaliBolum"));
        Assert.Equal(4, Pref("MevcutBolumIndex"));
        Play("call MainCanvas GameManager SiradakiBolumInfoAl 6");
        Assert.Equal(6, Pref("MevcutBolumIndex"));

        // At the top level every free-ride and bonus map is open.
        LaterStart(30, 0);
        Load(0);
        Play("activate FreeRidePanel", "activate BonusMapPanel");
        Assert.True(Menu.FreeRideButtonlari[9].interactable);
        Assert.Null(GameObject.Find("FreeRideLock9"));
        Assert.True(Menu.BonusMapButtonlari[2].interactable);
        Assert.Null(GameObject.Find("BonusMapLock2"));
    }

    [Fact]
    public void ChoosingAMapLoadsItsLevelBehindTheLoadingBar() {
        Load(0);
        // A free-ride or bonus choice sets only the level choice, leaves the career index at 0,
        // hides the banner and shows an interstitial.
        Play("call MainCanvas GameManager SıradakiBolumInfoAlBonusFree 31");
        Assert.Equal(31, Pref("AcilacakHayaliBolum"));
        Assert.Equal(0, Pref("MevcutBolumIndex"));
        Assert.Contains("Ad: banner hidden", Output.ToString());
        Assert.Contains("Ad: interstitial shown", Output.ToString());

        // LevelİndexSelect does not load right away: the scene is still 0 until a 0.02 s wait.
        // After that wait the percent reads 100 and scene 1 runs with the chosen Level2.
        Play("call MainCanvas GameManager SiradakiBolumInfoAl 2", "activate LoadingScreen", "call LoadingScreen LoadingScript LevelİndexSelect 1");
        Assert.Equal(0, Application.loadedLevel);
        Text percent = Find<Text>("LoadingPercent");
        Play("wait 0.02");
        Assert.Equal("100", percent.text);
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("Level2"));
        Assert.Null(GameObject.Find("Level0"));
    }

    [Fact]
    public void FirstStartWritesDefaultsAndShowsTheLandingPanel() {
        // With empty prefs the first start writes FirstOpen, full volume and the per-car entries,
        // and shows the landing panel with its slider at 1.
        Load(0);
        Assert.Equal(1, Pref("FirstOpen"));
        Assert.Equal(1f, PlayerPrefs.GetFloat("SoundValue"));
        Assert.Equal("1", PlayerPrefs.GetString("AracNo0"));
        Assert.Equal("0", PlayerPrefs.GetString("AracNo7"));
        Assert.Equal(1, Pref("Car6Speed"));
        Assert.NotNull(GameObject.Find("LandingPanel"));
        Assert.Equal(1f, Settings.LandingPageSoundSlider.value);
    }

    [Fact]
    public void LaterStartRestoresSoundQualityAndGiftButtons() {
        // On a later start the landing panel stays hidden. Saved volume and quality are applied,
        // and a gift already taken keeps its button disabled.
        LaterStart(0, 0);
        PlayerPrefs.SetFloat("SoundValue", 0.4f);
        PlayerPrefs.SetInt("QualityLevelIndex", 2);
        PlayerPrefs.SetInt("TwitterLike", 1);
        Load(0);
        Assert.Null(GameObject.Find("LandingPanel"));
        Assert.Equal(0.4f, Settings.SettingsSoundSlider.value);
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Contains("Quality level: 2", Output.ToString());
        Assert.False(Settings.TwitterLike.interactable);
        Assert.True(Settings.FacebookLike.interactable);
    }

    [Fact]
    public void MenuSettingsAreSaved() {
        Load(0);
        // Each menu setting takes effect and is saved under the same keys the level settings use.
        Play("call MainCanvas GeneralSettings SoundVolume 0.3", "call MainCanvas GeneralSettings GraphicSettings 1", "call MainCanvas GeneralSettings ControlSettings 2");
        Assert.Equal(0.3f, AudioListener.volume);
        Assert.Equal(0.3f, PlayerPrefs.GetFloat("SoundValue"));
        Assert.Equal(1, Pref("QualityLevelIndex"));
        Assert.Equal(2, Pref("ControlIndex"));
    }

    [Fact]
    public void LanguageSwitchesMenuAndLevelTexts() {
        Load(0);
        // After TR, indices 3 and 65 of CeviriTextleri show Turkish text. An unknown code such as
        // XX leaves the current texts in place.
        Play("call MainCanvas GeneralSettings DiliDegistir TR");
        Assert.Equal("Kariyer", Settings.CeviriTextleri[3].text);
        Assert.Equal("Tamam", Settings.CeviriTextleri[65].text);
        Play("call MainCanvas GeneralSettings DiliDegistir XX");
        Assert.Equal("Kariyer", Settings.CeviriTextleri[3].text);

        // The language carries into a level: its own translated texts and the free-ride info panel
        // appear in Turkish.
        Level(30);
        Assert.Equal("Devam Et", Ayarlar.CeviriTextleri[1].text);
        Play("wait 1.6");
        Assert.Equal("Süre bitmeden tüm kontrol noktalarından geç!", Text("InfoPanelText"));
    }

    [Fact]
    public void StatsShowMoneyPlayTimeXpAndKm() {
        LaterStart(0, 0);
        PlayerPrefs.SetInt("TotalPara", 1234);
        PlayerPrefs.SetInt("TotalSure", 3725);
        PlayerPrefs.SetInt("TotalXp", 50);
        PlayerPrefs.SetInt("TotalKm", 1999);
        Load(0);
        // 3725 s is 1 h 2 min 5 s, shown as 01:02:05. 1999 m shows as 1 Km, so whole kilometres
        // are rounded down.
        Assert.Equal(new[] { "1234", "01:02:05", "50", "1 Km" }, Settings.StatTexts.Select(t => t.text));
    }

    [Fact]
    public void GiftLinksPayOnceAndDisableTheirButtons() {
        Load(0);
        // Each of the four gift indices opens one link. Together they pay 2000, and every gift
        // button is then disabled.
        for (int i = 0; i < 4; i++) Play("call MainCanvas GeneralSettings OpenURL " + i);
        Assert.Equal(4, Regex.Matches(Output.ToString(), "OpenURL: ").Count);
        Assert.Contains("OpenURL: market://details?id=com.example.taxigame", Output.ToString());
        Assert.Equal(2000, Pref("Para"));
        Assert.Equal("2000$", Text("TotalParaText"));
        Assert.All(new[] { Settings.FacebookLike, Settings.TwitterLike, Settings.FearDownload, Settings.RateUs }, b => Assert.False(b.interactable));
        Assert.Equal(1, Pref("FearDownload"));

        Play("call MainCanvas GeneralSettings StoreAc");
        Assert.Contains("OpenURL: market://dev?id=DEVELOPER_ID", Output.ToString());
        // ButtonlariKapat and ButtonlariAc lock and unlock every button in ActivePassiveButtons.
        Play("call MainCanvas GeneralSettings ButtonlariKapat");
        Assert.All(Settings.ActivePassiveButtons, b => Assert.False(b.interactable));
        Play("call MainCanvas GeneralSettings ButtonlariAc");
        Assert.All(Settings.ActivePassiveButtons, b => Assert.True(b.interactable));
        Play("call MainCanvas GeneralSettings ExitGame");
        Assert.True(Engine.QuitRequested);
    }
}
