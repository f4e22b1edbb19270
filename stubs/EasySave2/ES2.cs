// Stand-in for Easy Save 2's ES2: a small working replacement. A spec like "slot1.txt?savelocation=file&tag=MainSTR"
// names a save file below Application.persistentDataPath (savelocation=playerprefs: below its PlayerPrefs folder)
// and a tag in it; the file is a JSON object holding one value per tag.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using UnityEngine;

public static class ES2
{
	static readonly JsonSerializerOptions options = new JsonSerializerOptions
	{
		WriteIndented = true,
		NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals
	};

	public static void Save<T>(T data, string identifier)
	{
		string path = PathOf(identifier, out string tag);
		var values = Read(path) ?? new Dictionary<string, JsonElement>();
		values[tag] = JsonSerializer.SerializeToElement(data, options);
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		File.WriteAllText(path, JsonSerializer.Serialize(values, options));
	}

	// The file exists and, if the spec names a tag, holds it.
	public static bool Exists(string identifier)
	{
		string path = PathOf(identifier, out string tag);
		var values = Read(path);
		return values != null && (tag == "" || values.ContainsKey(tag));
	}

	public static T Load<T>(string identifier)
	{
		string path = PathOf(identifier, out string tag);
		var values = Read(path) ?? throw new FileNotFoundException("ES2: no save file " + path, path);
		if (!values.TryGetValue(tag, out JsonElement value))
			throw new KeyNotFoundException("ES2: no tag '" + tag + "' in " + path);
		return value.Deserialize<T>(options);
	}

	public static T[] LoadArray<T>(string identifier)
	{
		return Load<T[]>(identifier);
	}

	public static List<T> LoadList<T>(string identifier)
	{
		return Load<List<T>>(identifier);
	}

	public static Dictionary<TKey, TValue> LoadDictionary<TKey, TValue>(string identifier)
	{
		return Load<Dictionary<TKey, TValue>>(identifier);
	}

	static Dictionary<string, JsonElement> Read(string path)
	{
		return File.Exists(path) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(path), options) : null;
	}

	// The file's full path and the tag ("" if none) of a spec "name?key=value&key=value".
	static string PathOf(string identifier, out string tag)
	{
		string[] parts = identifier.Split('?');
		string location = "file";
		tag = "";
		if (parts.Length > 1)
			foreach (string pair in parts[1].Split('&'))
			{
				string[] kv = pair.Split('=');
				if (kv[0] == "tag") tag = kv.Length > 1 ? kv[1] : "";
				else if (kv[0] == "savelocation" && kv.Length > 1) location = kv[1];
			}
		string folder = Application.persistentDataPath;
		if (location == "playerprefs") folder = Path.Combine(folder, "PlayerPrefs");
		return Path.Combine(folder, parts[0]);
	}
}
