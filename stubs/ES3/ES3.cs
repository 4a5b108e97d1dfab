// Stand-in for Easy Save's ES3 class (small working replacement): typed values per key in a JSON file under
// Application.persistentDataPath. The file is read on every Load and rewritten on every Save, so values
// survive a restart and are seen by other processes.
using System.IO;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES3 {
    const string DefaultFile = "SaveFile.es3";

    static readonly JsonSerializerOptions options = new JsonSerializerOptions {
        IncludeFields = true,
        NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals,
        WriteIndented = true
    };

    public static void Save<T>(string key, T value, string filePath) {
        string path = FullPath(filePath);
        JsonObject data = Read(path) ?? new JsonObject();
        data[key] = JsonSerializer.SerializeToNode(value, options);
        string dir = Path.GetDirectoryName(path);
        if (!string.IsNullOrEmpty(dir)) Directory.CreateDirectory(dir);
        File.WriteAllText(path, data.ToJsonString(options));
    }

    public static T Load<T>(string key, T defaultValue) => Load(key, DefaultFile, defaultValue);

    /// <summary>The saved value, or defaultValue when the file or the key is missing.</summary>
    public static T Load<T>(string key, string filePath, T defaultValue) {
        JsonObject data = Read(FullPath(filePath));
        if (data == null || !data.TryGetPropertyValue(key, out JsonNode node)) return defaultValue;
        return node == null ? default : node.Deserialize<T>(options);
    }

    public static void DeleteFile(string filePath) {
        string path = FullPath(filePath);
        if (File.Exists(path)) File.Delete(path);
    }

    static string FullPath(string filePath) => Path.Combine(Application.persistentDataPath ?? "", filePath);

    static JsonObject Read(string path) {
        if (!File.Exists(path)) return null;
        string text = File.ReadAllText(path);
        return string.IsNullOrWhiteSpace(text) ? null : JsonNode.Parse(text) as JsonObject;
    }
}
