/*
 * These tests drive one level scene through the console commands of the shared base: they load a
 * level, step time with waits, call level components by object, component and method name, and
 * then check the scene objects, the PlayerPrefs and the console output. Each test reaches the
 * state it needs by calls alone: a win comes from two trips or from a direct BolumBitti call, and
 * a loss from BolumBitti 0. The end panel must be activated before BolumBitti is called, because
 * Find only sees active objects.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

public class LevelTests : GameTest {
    /// <summary>
    /// LevelStartManager lives on LevelManager. Its Helper field is the guide arrow that the guide
    /// tests follow.
    /// </summary>
    static LevelStartManager Starter => Find<LevelStartManager>("LevelManager");

    [Fact]
    public void CareerStartSpawnsTheSavedCarAndPlaysTheIntro() {
        // Car index 2 should spawn the object named Taxi2 under SpawnPoint. The checkpoint bar is
        // absent on a career map, and the ignition button appears only after the intro.
        PlayerPrefs.SetInt("KayıtlıArabaIndex", 2);
        Level(0);
        GameObject car = GameObject.FindWithTag("PlayerCar");
        Assert.Equal("Taxi2", car.name);
        Assert.Equal("SpawnPoint", car.transform.parent.gameObject.name);
        Assert.NotNull(GameObject.Find("TrafficSystem"));
        Assert.Null(GameObject.Find("CheckPointBarBase"));
        Assert.Null(GameObject.Find("KontakButton"));
        // The intro camera is still there at 2.9 s and gone at 3.1 s, so the intro ends between
        // those two times.
        Play("wait 2.9");
        Assert.NotNull(GameObject.Find("StartAnimCam"));
        Play("wait 0.2");
        Assert.Null(GameObject.Find("StartAnimCam"));
        Assert.Null(GameObject.Find("SkipPanel"));
        Assert.NotNull(GameObject.Find("KontakButton"));

        // Reloading and calling AnimBitti directly skips the intro and gives the same end state as
        // waiting for it.
        Level(0);
        Play("call LevelManager LevelStartManager AnimBitti");
        Assert.Null(GameObject.Find("StartAnimCam"));
        Assert.NotNull(GameObject.Find("KontakButton"));
    }

    [Theory]
    [InlineData(30, "FreeRıdeInfoPanelAcildi", "FreeRıdeInfoText")]
    [InlineData(40, "BonusMapInfoPanelAcildi", "BonusMapInfoPanelText")]
    public void InfoPanelShowsOnAtMostThreeVisitsAndFreezesTime(int level, string counter, string key) {
        // The panel appears between 1.4 s and 1.6 s. On each of the first three visits its counter
        // in PlayerPrefs rises by one, time stops and the settings button is locked until
        // InfoPanelKapat restores both.
        for (int visit = 1; visit <= 3; visit++) {
            Level(level);
            Play("wait 1.4");
            Assert.Null(GameObject.Find("InfoPanel"));
            Play("wait 0.2");
            Assert.Equal(Language.Get(key), Text("InfoPanelText"));
            Assert.Equal(0f, Time.timeScale);
            Assert.False(Find<Button>("SettingsButton").interactable);
            Assert.Equal(visit, Pref(counter));
            Play("call LevelManager LevelStartManager InfoPanelKapat");
            Assert.Equal(1f, Time.timeScale);
            Assert.True(Find<Button>("SettingsButton").interactable);
        }
        // On the fourth visit the counter is already 3, so no panel appears and time keeps
        // running.
        Level(level);
        Play("wait 2");
        Assert.Null(GameObject.Find("InfoPanel"));
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void IgnitionShowsTheGuideButNotOnBonusMaps() {
        Level(0);
        Assert.Null(GameObject.Find("Helper"));
        Play("call LevelManager LevelStartManager KontakCalistirildi");
        Assert.NotNull(GameObject.Find("Helper"));

        // Level 40 is a bonus map: the same ignition call there leaves the guide hidden.
        Level(40);
        Play("call LevelManager LevelStartManager KontakCalistirildi");
        Assert.Null(GameObject.Find("Helper"));
    }

    [Fact]
    public void GuideArrowMovesToTheHelperTargetAndStopsWithinOneUnit() {
        Level(0);
        // After 1 s the arrow is 5 to 15 units from the HelperTarget. After 2 s it is within 1
        // unit, and it has not moved at all by 3 s.
        Play("call LevelManager LevelStartManager KontakCalistirildi", "wait 1");
        Transform arrow = Starter.Helper.transform;
        Vector3 target = GameObject.FindWithTag("HelperTarget").transform.position;
        Assert.InRange((arrow.position - target).magnitude, 5f, 15f);
        Play("wait 1");
        Vector3 stopped = arrow.position;
        Assert.True((stopped - target).magnitude <= 1f);
        Play("wait 1");
        Assert.Equal(stopped, arrow.position);
    }

    [Fact]
    public void TurnSignalRestartsRollAndFlipsTest() {
        Level(0);
        Animator animator = Find<Animator>("Sinyal");
        // Each AnimasyonKontrol call restarts Roll and flips the Test flag: the first call sets it
        // true, the second false.
        Play("call Sinyal SinyalKontrol AnimasyonKontrol");
        Assert.Contains("Sinyal plays animation Roll", Output.ToString());
        Assert.True(animator.GetBool("Test"));
        Play("call Sinyal SinyalKontrol AnimasyonKontrol");
        Assert.False(animator.GetBool("Test"));
    }

    [Fact]
    public void PauseFreezesTimeWithBlurAndBannerAndResumes() {
        Level(0);
        Blur blur = Find<Blur>("Camera");
        // One short wait after Escape lets the pause take effect: menu shown, camera blur on, time
        // frozen and a banner ad logged.
        Play("key Escape", "wait 0.02");
        Assert.NotNull(GameObject.Find("InGameMenu"));
        Assert.True(blur.enabled);
        Assert.Equal(0f, Time.timeScale);
        Assert.Contains("Ad: banner shown", Output.ToString());

        Play("call LevelManager InGameSettings OpenSettingsMenu");
        Assert.NotNull(GameObject.Find("SettingsMenu"));
        Play("call LevelManager InGameSettings CloseSettingsMenu");
        Assert.Null(GameObject.Find("SettingsMenu"));

        // OnMenuStatusChange with the settings menu open closes that menu and the pause menu
        // together, turns the blur off and restores normal time.
        Play("call LevelManager InGameSettings OpenSettingsMenu", "call LevelManager InGameSettings OnMenuStatusChange");
        Assert.Null(GameObject.Find("InGameMenu"));
        Assert.Null(GameObject.Find("SettingsMenu"));
        Assert.False(blur.enabled);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void InLevelSettingsAreRestoredAndSaved() {
        // The stored control index 2 and volume 0.6 must reach the RCC buttons, the slider and the
        // listener volume as soon as the level loads.
        PlayerPrefs.SetInt("ControlIndex", 2);
        PlayerPrefs.SetFloat("SoundValue", 0.6f);
        Level(0);
        RCC_MobileButtons buttons = Find<RCC_MobileButtons>("RCCCanvas");
        Assert.Equal(2, buttons.controllerType);
        Assert.Equal(0.6f, Ayarlar.SettingsSoundSlider.value);
        Assert.Equal(0.6f, AudioListener.volume);

        // Each setting is applied at once and also written back to its PlayerPrefs key.
        Play("call LevelManager InGameSettings SoundVolume 0.2", "call LevelManager InGameSettings ControlChange 1", "call LevelManager InGameSettings GraphicSettings 2");
        Assert.Equal(0.2f, PlayerPrefs.GetFloat("SoundValue"));
        Assert.Equal(0.2f, AudioListener.volume);
        Assert.Equal(1, buttons.controllerType);
        Assert.Equal(1, Pref("ControlIndex"));
        Assert.Equal(2, Pref("QualityLevelIndex"));
        Assert.Contains("Quality level: 2", Output.ToString());
    }

    [Theory]
    [InlineData(0, false, false, "Game Over", 0)]
    [InlineData(1, true, true, "Congratulations!", 1)]
    [InlineData(2, true, false, "Congratulations!", 1)]
    [InlineData(3, true, false, "Congratulations!", 1)]
    public void LevelEndScreenShowsEachOutcome(int basari, bool doubleCredit, bool nextLevel, string message, int sound) {
        PlayerPrefs.SetFloat("SoundValue", 1f);
        Level(0);
        Play("activate EndGamePanel", "call LevelManager InGameSettings BolumBitti " + basari);
        Assert.False(GameObject.FindWithTag("PlayerCar").GetComponent<RCC_CarControllerV3>().canControl);
        Assert.False(Find<Button>("SettingsButton").interactable);
        Assert.True(Find<Blur>("Camera").enabled);
        Assert.Equal(doubleCredit, GameObject.Find("VideoRewardButton") != null);
        Assert.Equal(nextLevel, Find<Button>("NextLevelButton").interactable);
        Assert.Equal(basari != 3, Find<Button>("RestartButton").interactable);
        Assert.Equal(message, Text("BitisMesajı"));
        Assert.Contains("LevelManager plays sound BolumBitisSesi" + sound, Output.ToString());
        Assert.Equal(basari == 0 ? 0 : 1, Ayarlar.OyunSonuDurum);
        // The volume stays at 1 up to 1.9 s after the end and is 0 at 2.1 s.
        Play("wait 1.9");
        Assert.Equal(1f, AudioListener.volume);
        Play("wait 0.2");
        Assert.Equal(0f, AudioListener.volume);
    }

    [Fact]
    public void RestartReplaysTheSameLevelAfterAWinOrALoss() {
        // The career index starts at 5, and winning level 0 leaves it at 5. Only the next level
        // choice moves to 1.
        PlayerPrefs.SetInt("MevcutBolumIndex", 5);
        Level(0);
        Trip(0);
        Trip(1);
        Assert.Equal(1, Pref("AcilacakHayaliBolum"));
        Assert.Equal(5, Pref("MevcutBolumIndex"));
        // RestartLevel sets the choice back to the level being played, 0 here, and reloads it.
        Play("call LevelManager InGameSettings RestartLevel", "wait 0.02");
        Assert.Equal(0, Pref("AcilacakHayaliBolum"));
        Assert.NotNull(GameObject.Find("Level0"));

        // A restart after a loss reloads the same level, and the end panel does not come back.
        Play("activate EndGamePanel", "call LevelManager InGameSettings BolumBitti 0", "call LevelManager InGameSettings RestartLevel", "wait 0.02");
        Assert.Equal(0, Pref("AcilacakHayaliBolum"));
        Assert.NotNull(GameObject.Find("Level0"));
        Assert.Null(GameObject.Find("EndGamePanel"));

        // A free-ride restart reloads Level30.
        Level(30);
        Play("activate EndGamePanel", "call LevelManager InGameSettings BolumBitti 2", "call LevelManager InGameSettings RestartLevel", "wait 0.02");
        Assert.NotNull(GameObject.Find("Level30"));
    }

    [Fact]
    public void NextLevelOpensThroughTheLoadingScreenAndMenuButtonGoesBack() {
        Level(0);
        Trip(0);
        Trip(1);
        // After a win, OpenNextLevel goes through the loading screen. Within 0.02 s the percent
        // reads 100 and Level1 has replaced the finished level.
        Play("call LevelManager InGameSettings OpenNextLevel");
        Text percent = Find<Text>("LoadingPercent");
        Play("wait 0.02");
        Assert.Equal("100", percent.text);
        Assert.NotNull(GameObject.Find("Level1"));
        Assert.Null(GameObject.Find("EndGamePanel"));

        // BackToMainMenu loads scene 0, whose MainCanvas holds the menu.
        Play("call LevelManager InGameSettings BackToMainMenu", "wait 0.02");
        Assert.Equal(0, Application.loadedLevel);
        Assert.NotNull(GameObject.Find("MainCanvas"));
    }
}
