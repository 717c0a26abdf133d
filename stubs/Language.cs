// Stand-in for the localisation asset: the texts of one language, read from Languages/<code>.txt
// beside the program (src/Resources/Languages), one Key=Text a line; English by default.
using System;
using System.Collections.Generic;
using System.IO;

public static class Language {
    static Dictionary<string, string> texts = Load("EN");

    public static string Get(string key) => texts.TryGetValue(key, out string text) ? text : key;

    // A code that has no file keeps the current language.
    public static void SwitchLanguage(string code) {
        texts = Load(code) ?? texts;
    }

    static Dictionary<string, string> Load(string code) {
        string path = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
        if (!File.Exists(path)) return null;
        Dictionary<string, string> loaded = new Dictionary<string, string>();
        foreach (string line in File.ReadAllLines(path)) {
            int i = line.IndexOf('=');
            if (i > 0) loaded[line.Substring(0, i)] = line.Substring(i + 1);
        }
        return loaded;
    }
}
