/*
 * A string map that reads a missing key as empty and saves to or loads from one PlayerPrefs
 * string.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleDictionary {

	private Dictionary<string, string> pairs = new Dictionary<string, string>();
	
	public string Get(string key) {
		string value;
		if(pairs.TryGetValue(key, out value)) {
			return value;
		}
		return string.Empty;
	}
	
	public void Set(string key, string value) {
		pairs[key] = value;
	}
	
	// Keeps all pairs under one PlayerPrefs key, a "key=value" line each
	public void Save(string name) {
		string saved = string.Empty;
		foreach(KeyValuePair<string, string> pair in pairs) {
			saved += pair.Key + "=" + pair.Value + "\n";
		}
		PlayerPrefs.SetString(name, saved);
	}
	
	public void Load(string name) {
		pairs.Clear();
		string[] lines = PlayerPrefs.GetString(name).Split(new char[] { '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
		foreach(string line in lines) {
			// Each line splits at its first '=', so a=b=c loads as key a with value b=c; keys must
			// not hold '=' and neither part may hold a newline.
			int split = line.IndexOf('=');
			pairs[line.Substring(0, split)] = line.Substring(split + 1);
		}
	}
}
