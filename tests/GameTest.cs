using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;
using Xunit;

// PlayerPrefs and the loaded scene are shared: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty PlayerPrefs, English texts and normal time, with the example's
/// scenes, and plays through the example's console commands.
/// </summary>
public abstract class GameTest {
    protected readonly StringWriter Output = new StringWriter();

    protected GameTest() {
        PlayerPrefs.DeleteAll();
        Language.SwitchLanguage("EN");
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        Engine.QuitRequested = false;
        Scenes.Register();
        Console.SetOut(Output);
    }

    protected static void Play(params string[] commands) {
        foreach (string command in commands) Program.Run(command);
    }

    protected static void Load(int scene) {
        Application.LoadLevel(scene);
        Engine.Frame();
        Engine.Frame();
    }

    // The city with the saved level on, as the menu's choice and the loading screen leave it.
    protected static void Level(int level) {
        PlayerPrefs.SetInt("AcilacakHayaliBolum", level);
        Load(1);
    }

    protected static T Find<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();
    protected static string Text(string name) => Find<Text>(name).text;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static InGameSettings Ayarlar => Find<InGameSettings>("LevelManager");

    // Career trip j: the pick-up at (40 j, 20), then a stop of more than 3 s at the target (40 j, 60).
    protected static void Trip(int j) {
        Play($"drive {40 * j} 20", "wait 0.1", $"drive {40 * j} 60", "wait 3.5");
    }

    // A free-ride or bonus round: the info panel closed and the round started.
    protected static void StartRound(int level) {
        Level(level);
        Play("wait 1.6", "call LevelManager LevelStartManager InfoPanelKapat", "call Gorevler TumGorevlerKontrol FreeBonusMapteMı");
    }
}
