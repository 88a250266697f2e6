// Stands in for Easy Save 2: "file?tag=name" paths, each file a text file of tag=value lines under Application.persistentDataPath.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

public static class ES2 {
	public static void Save<T>(T value, string path) {
		string file, tag;
		Split(path, out file, out tag);
		Dictionary<string, string> values = Read(file);
		// Values are kept as invariant text, so only types Convert can parse back will load in
		// this stub; Easy Save 2 writes binary data and also stores Unity types and collections.
		values[tag] = Convert.ToString(value, CultureInfo.InvariantCulture);
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		List<string> lines = new List<string>();
		foreach(KeyValuePair<string, string> pair in values){
			lines.Add(Uri.EscapeDataString(pair.Key) + "=" + Uri.EscapeDataString(pair.Value));
		}
		File.WriteAllLines(file, lines);
	}
	
	public static T Load<T>(string path) {
		string file, tag;
		Split(path, out file, out tag);
		string value;
		if(!Read(file).TryGetValue(tag, out value)){
			throw new IOException("ES2: no tag '" + tag + "' in " + file);
		}
		return (T)Convert.ChangeType(value, typeof(T), CultureInfo.InvariantCulture);
	}
	
	public static bool Exists(string path) {
		string file, tag;
		Split(path, out file, out tag);
		return File.Exists(file) && (tag == "" || Read(file).ContainsKey(tag));
	}
	
	static void Split(string path, out string file, out string tag) {
		int q = path.IndexOf("?tag=");
		file = Path.Combine(Application.persistentDataPath, q < 0 ? path : path.Substring(0, q));
		tag = q < 0 ? "" : path.Substring(q + 5);
	}
	
	static Dictionary<string, string> Read(string file) {
		Dictionary<string, string> values = new Dictionary<string, string>();
		if(File.Exists(file)){
			foreach(string line in File.ReadAllLines(file)){
				int eq = line.IndexOf('=');
				if(eq >= 0){
					values[Uri.UnescapeDataString(line.Substring(0, eq))] = Uri.UnescapeDataString(line.Substring(eq + 1));
				}
			}
		}
		return values;
	}
}
