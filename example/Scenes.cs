using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

/// <summary>
/// Builds the game's two scenes in code, as the editor's scene files would hold them: build index
/// 0 is the main menu, 1 the city with every level under "Gorevler". Sprites and sounds are blank.
/// </summary>
public static class Scenes {
    public static void Register() {
        Engine.RegisterScene(0, MainMenu);
        Engine.RegisterScene(1, City);
    }

    static GameObject Make(string name, GameObject parent = null, bool active = true) {
        GameObject g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.SetActive(active);
        return g;
    }

    static T Make<T>(string name, GameObject parent, bool active = true) where T : Component, new() {
        return Make(name, parent, active).AddComponent<T>();
    }

    static GameObject At(GameObject g, float x, float z) {
        g.transform.position = new Vector3(x, 0, z);
        return g;
    }

    static GameObject Trigger(GameObject g, float radius) {
        g.AddComponent<Collider>().radius = radius;
        return g;
    }

    // Translated labels, numbered in the order that the scripts' CeviriTextleri switch reads them.
    static Text[] Labels(params (GameObject panel, int count)[] parts) {
        List<Text> labels = new List<Text>();
        foreach ((GameObject panel, int count) in parts) {
            for (int i = 0; i < count; i++) labels.Add(Make<Text>("Label" + labels.Count, panel));
        }
        return labels.ToArray();
    }

    static T[] Blanks<T>(string name, int count) where T : UnityEngine.Object, new() {
        T[] blanks = new T[count];
        for (int i = 0; i < count; i++) blanks[i] = new T { name = name + i };
        return blanks;
    }

    // A menu's map buttons, laid out locked: GameManager opens those that the progress reaches.
    static (Button[], GameObject[]) MapButtons(string kind, int count, GameObject panel) {
        Button[] buttons = new Button[count];
        GameObject[] locks = new GameObject[count];
        for (int i = 0; i < count; i++) {
            buttons[i] = Make<Button>(kind + "Button" + i, panel);
            buttons[i].interactable = false;
            locks[i] = Make(kind + "Lock" + i, buttons[i].gameObject);
        }
        return (buttons, locks);
    }

    // The inactive loading screen of either scene, switched on before a level is chosen.
    static GameObject LoadingScreen(GameObject parent) {
        GameObject screen = Make("LoadingScreen", parent, false);
        LoadingScript loading = screen.AddComponent<LoadingScript>();
        loading.BackGround = Make<Image>("LoadingBackGround", screen);
        loading.loadingBar = Make<Image>("LoadingBar", screen);
        loading.percent = Make<Text>("LoadingPercent", screen);
        return screen;
    }

    static void MainMenu() {
        GameObject canvas = Make("MainCanvas");
        GameManager menu = canvas.AddComponent<GameManager>();
        GeneralSettings settings = canvas.AddComponent<GeneralSettings>();
        menu.Ads = canvas.AddComponent<TumReklamlarınKombini>();

        GameObject main = Make("MainPanel", canvas);
        menu.CurrentLevelText = Make<Text>("CurrentLevelText", main);
        menu.ExperincesText = Make<Text>("ExperincesText", main);
        menu.ExperincesBar = Make<Image>("ExperincesBar", main);
        settings.TotalParaText = Make<Text>("TotalParaText", main);
        string[] panels = { "Career", "FreeRide", "BonusMap", "Garage", "Stats", "Settings", "Gift" };
        settings.ActivePassiveButtons = Array.ConvertAll(panels, p => Make<Button>(p + "PanelButton", main));
        menu.LevelExperinces = new int[31];
        for (int i = 0; i < menu.LevelExperinces.Length; i++) menu.LevelExperinces[i] = 1000 + 500 * i;

        GameObject career = Make("CareerPanel", canvas, false);
        (menu.SeviyeButtonlari, menu.SeviyeKilitleri) = MapButtons("Career", 30, career);
        (menu.FreeRideButtonlari, menu.FreeRideSeviyeKilitleri) = MapButtons("FreeRide", 10, Make("FreeRidePanel", canvas, false));
        (menu.BonusMapButtonlari, menu.BonusMapSeviyeKilitleri) = MapButtons("BonusMap", 3, Make("BonusMapPanel", canvas, false));

        GameObject settingsPanel = Make("SettingsPanel", canvas, false);
        settings.SettingsSoundSlider = Make<Slider>("SettingsSoundSlider", settingsPanel);
        GameObject stats = Make("StatsPanel", canvas, false);
        settings.StatTexts = new Text[4];
        for (int i = 0; i < 4; i++) settings.StatTexts[i] = Make<Text>("StatText" + i, stats);
        GameObject gift = Make("GiftPanel", canvas, false);
        settings.FacebookLike = Make<Button>("FacebookLike", gift);
        settings.TwitterLike = Make<Button>("TwitterLike", gift);
        settings.FearDownload = Make<Button>("FearDownload", gift);
        settings.RateUs = Make<Button>("RateUs", gift);
        settings.LandingPanel = Make("LandingPanel", canvas, false);
        settings.LandingPageSoundSlider = Make<Slider>("LandingPageSoundSlider", settings.LandingPanel);
        settings.CeviriTextleri = Labels((main, 10), (settingsPanel, 10), (stats, 5), (career, 20),
            (Make("GaragePanel", canvas, false), 12), (gift, 6), (settings.LandingPanel, 3));

        LoadingScreen(null);
    }

    static void City() {
        GameObject manager = Make("LevelManager");
        InGameSettings ayarlar = manager.AddComponent<InGameSettings>();
        LevelStartManager start = manager.AddComponent<LevelStartManager>();
        ayarlar.CallAds = manager.AddComponent<TumReklamlarınKombini>();
        manager.AddComponent<AudioSource>();
        ayarlar.BolumBitisSesleri = Blanks<AudioClip>("BolumBitisSesi", 2);
        Make("Camera").AddComponent<Blur>().enabled = false;
        GameObject rcc = Make("RCCCanvas");
        rcc.AddComponent<RCC_UIDashboardDisplay>();
        ayarlar.Controller = rcc.AddComponent<RCC_MobileButtons>();

        // The cars are prefabs: outside the scene until LevelStartManager spawns the saved one.
        start.Arabalar = new GameObject[8];
        for (int i = 0; i < start.Arabalar.Length; i++) {
            GameObject car = start.Arabalar[i] = Make("Taxi" + i);
            car.tag = "PlayerCar";
            car.AddComponent<RCC_CarControllerV3>();
            Make("Helper", car).AddComponent<HelpArrow>();
            At(Make("ArabaKapısı", car), 1, 0);
            Trigger(Make("Body", car), 1).tag = "Player";
            Engine.Prefab(car);
        }
        start.SpawnPoint = Make("SpawnPoint").transform;
        start.StartAnimCam = Make("StartAnimCam");
        start.TrafficSystem = Make("TrafficSystem", null, false);
        start.StartAnimTime = 3;

        GameObject ui = Make("Canvas");
        Make<Button>("SettingsButton", ui);
        Make<Text>("ParaText", ui);
        Make<Image>("MemnuniyetBarBody", Make("MemnuniyetBarBase", ui));
        Make<Image>("YolcuAvatar", ui);
        GameObject checkPointBar = Make("CheckPointBarBase", ui);
        Make<Image>("CheckPointBaseBarBody", checkPointBar).fillAmount = 0;
        Make<Text>("CheckPointBarText", checkPointBar);
        start.SkipPanel = Make("SkipPanel", ui);
        start.StartObjects = new[] { Make("KontakButton", ui) };
        GameObject signal = Make("Sinyal", ui);
        signal.AddComponent<Animator>();
        signal.AddComponent<SinyalKontrol>();

        GameObject countdown = Make("ZamanGeriSayimPanel", ui, false);
        Image countdownImage = Make<Image>("ZamanGeriSayimImage", countdown);
        Text countdownText = Make<Text>("ZamanGeriSayimText", countdown);
        GameObject stopCountdown = Make("GeriSayim", ui, false);
        Text stopCountdownText = Make<Text>("GeriSayimTimerText", stopCountdown);

        GameObject end = Make("EndGamePanel", ui, false);
        ayarlar.BitisMesajı = Make<Text>("BitisMesajı", end);
        ayarlar.NextLevelButton = Make<Button>("NextLevelButton", end);
        Make<Button>("RestartButton", end);
        ayarlar.DoubleCreditButton = Make("VideoRewardButton", end);
        ayarlar.DoubleCreditButton.AddComponent<Button>();
        foreach (string name in new[] { "KazanılanParaGostergeText", "KazanılanXPGostergeText", "GenelMemnuniyetGostergeText", "ToplamSureGostergeText" }) {
            Make<Text>(name, end);
        }
        ayarlar.InGameMenu = Make("InGameMenu", ui, false);
        ayarlar.SettingsMenu = Make("SettingsMenu", ui, false);
        ayarlar.SettingsSoundSlider = Make<Slider>("SettingsSoundSlider", ayarlar.SettingsMenu);
        start.InfoPanel = Make("InfoPanel", ui, false);
        start.InfoPanelText = Make<Text>("InfoPanelText", start.InfoPanel);
        ayarlar.LoadingScreen = LoadingScreen(ui);
        ayarlar.CeviriTextleri = Labels((start.InfoPanel, 1), (ayarlar.InGameMenu, 4), (ayarlar.SettingsMenu, 7), (end, 4), (ayarlar.LoadingScreen, 1));

        // Levels 0-29 are career trips, 30-39 free-ride rounds and 40-42 bonus maps.
        GameObject gorevler = Make("Gorevler");
        TumGorevlerKontrol tum = gorevler.AddComponent<TumGorevlerKontrol>();
        tum.Gorevler = new GameObject[43];
        for (int i = 0; i < tum.Gorevler.Length; i++) {
            GameObject level = tum.Gorevler[i] = Make("Level" + i, gorevler, false);
            At(Make("HelperTarget", level), 0, 20).tag = "HelperTarget";
            if (i < 30) {
                QuestManager quest = level.AddComponent<QuestManager>();
                quest.Ayarlar = ayarlar;
                quest.AcilacakHayaliBolumInfo = Math.Min(i + 1, 29);
                quest.AcilacakFizikiBolumInfo = 1;
                quest.YolcuGoturmeZamani = 60;
                quest.YolcuGoturmeUcreti = 100 + 10 * i;
                quest.LevelXPValue = 300 + 50 * i;
                quest.ZamanGeriSayimPanel = countdown;
                quest.ZamanGeriSayimImage = countdownImage;
                quest.ZamanGeriSayimText = countdownText;
                quest.EndGamePanel = end;
                quest.Avatarlar = Blanks<Sprite>("Avatar", 3);
                quest.SevincSesleri = Blanks<AudioClip>("SevincSesi", 2);
                quest.BitisKızgınSesleri = Blanks<AudioClip>("KızgınSes", 2);
                quest.ParaSesi = new AudioClip { name = "ParaSesi" };
                // Trip j: the stop and its passenger at x = 40 j, z = 20; the target at z = 60.
                quest.Gorevler = new GameObject[2 + i % 2];
                for (int j = 0; j < quest.Gorevler.Length; j++) {
                    GameObject trip = quest.Gorevler[j] = Make("Gorev" + j, level, j == 0);
                    GameObject hedef = Trigger(At(Make("Hedef", trip, false), 40 * j, 60), 3);
                    Make("HedefIsareti", hedef);
                    Make("HedefIsigi", hedef);
                    HedefKontrol target = hedef.AddComponent<HedefKontrol>();
                    target.GeriSayim = stopCountdown;
                    target.GeriSayimTimerText = stopCountdownText;
                    target.GeriSayimİnt = 3;
                    target.Speed = 3.6f;
                    target.Ev = At(Make("Ev", trip), 40 * j + 5, 60);
                    YolcuAlmaIndırme durak = Trigger(At(Make("Durak", trip), 40 * j, 20), 3).AddComponent<YolcuAlmaIndırme>();
                    durak.Yolcu = At(Make("Yolcu", trip), 40 * j + 3, 20);
                    durak.Yolcu.AddComponent<Animator>();
                    durak.Hedef = hedef;
                }
            }
            else {
                FreerideQuestManager round = i < 40 ? level.AddComponent<FreerideQuestManager>() : level.AddComponent<BonusMapQuestManager>();
                round.Ayarlar = ayarlar;
                round.TotalLevelTime = i < 40 ? 120 : 90;
                round.TotalGorevUcreti = i < 40 ? 500 + 50 * (i - 30) : 1000 + 250 * (i - 40);
                round.LevelXPValue = i < 40 ? 400 : 500;
                round.ZamanGeriSayimPanel = countdown;
                round.ZamanGeriSayimImage = countdownImage;
                round.ZamanGeriSayimText = countdownText;
                round.EndGamePanel = end;
                if (i >= 40) continue;
                round.CheckPointSound = new AudioClip { name = "CheckPointSesi" };
                // A pool of 6 checkpoints 30 apart on z = 40, of which a round takes 4.
                round.GorevHavuzu = new GameObject[6];
                for (int k = 0; k < round.GorevHavuzu.Length; k++) {
                    round.GorevHavuzu[k] = Trigger(At(Make("CheckPoint" + k, level, false), 30 * k, 40), 3);
                    round.GorevHavuzu[k].AddComponent<CheckPointKontrol>();
                }
                round.Gorevler = new GameObject[4];
            }
        }
    }
}
