using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Plays Unity's part for the game's scripts: registers the scenes, loads the main menu, runs
/// frames and takes the player's input as console commands, one a line.
/// </summary>
public static class Program {
    public static void Main() {
        Scenes.Register();
        Application.LoadLevel(0);
        Engine.Frame();
        Engine.Frame();
        string line;
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) Run(line);
    }

    public static void Run(string line) {
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length == 0 || w[0].StartsWith("#")) return;
        try {
            switch (w[0]) {
                case "call": Call(Named(w[1]), w[2], w[3], w.Length > 4 ? w[4] : null); break;
                case "activate": Named(w[1]).SetActive(true); break;
                case "deactivate": Named(w[1]).SetActive(false); break;
                case "drive": Drive(float.Parse(w[1], CultureInfo.InvariantCulture), float.Parse(w[2], CultureInfo.InvariantCulture)); break;
                case "key": Engine.Release(Enum.Parse<KeyCode>(w[1])); break;
                case "wait":
                    for (int i = 0; i < Math.Round(double.Parse(w[1], CultureInfo.InvariantCulture) * 60); i++) Engine.Frame();
                    break;
                case "show": Show(); break;
                case "prefs":
                    foreach (var pref in PlayerPrefs.All) Console.WriteLine(pref.Key + " = " + Convert.ToString(pref.Value, CultureInfo.InvariantCulture));
                    break;
                default: Console.WriteLine("Unknown command: " + w[0]); break;
            }
        }
        catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is InvalidOperationException) {
            Console.WriteLine("Cannot do that: " + e.Message);
        }
    }

    // An object of the loaded scene, active ones first, then inactive ones.
    static GameObject Named(string name) {
        return Engine.Objects(false).Find(g => g.name == name) ?? Engine.Objects(true).Find(g => g.name == name)
            ?? throw new ArgumentException("no object named " + name);
    }

    // A button's click: a public method of a component, its value converted to the parameter type.
    static void Call(GameObject target, string componentName, string methodName, string value) {
        Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes()).FirstOrDefault(t => t.Name == componentName)
            ?? throw new ArgumentException("no component " + componentName);
        Component component = target.GetComponent(type) ?? throw new ArgumentException(target.name + " has no " + componentName);
        MethodInfo method = type.GetMethod(methodName) ?? throw new ArgumentException(componentName + " has no method " + methodName);
        object[] args = method.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try {
            method.Invoke(component, args);
        }
        catch (TargetInvocationException e) {
            Console.WriteLine(e.InnerException);
        }
    }

    static void Drive(float x, float z) {
        GameObject car = GameObject.FindWithTag("PlayerCar");
        if (car == null || !car.GetComponent<RCC_CarControllerV3>().canControl || Time.timeScale == 0) {
            Console.WriteLine("The car cannot be driven now.");
            return;
        }
        car.transform.position = new Vector3(x, 0, z);
    }

    static void Show() {
        Console.WriteLine("Scene " + Application.loadedLevel);
        foreach (GameObject g in Engine.Objects(false)) {
            if (g.GetComponent<Text>() is Text text) Console.WriteLine("Text " + g.name + ": " + text.text);
            if (g.GetComponent<Button>() is Button button) Console.WriteLine("Button " + g.name + (button.interactable ? ": interactable" : ": disabled"));
            if (g.GetComponent<Image>() is Image image) Console.WriteLine("Image " + g.name + ": fill " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture));
            if (g.GetComponent<Collider>() != null) Console.WriteLine("Trigger " + g.name + " at " + g.transform.position);
        }
        Console.WriteLine("Time.timeScale " + Time.timeScale + ", AudioListener.volume " + AudioListener.volume);
    }
}
