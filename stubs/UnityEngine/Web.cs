// Stand-in for the engine's PlayerPrefs (kept in PlayerPrefs.txt in the working folder) and
// WWW/WWWForm (posts the form over HTTP for real; the standard http_proxy setting is honoured).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs;

		static Dictionary<string, string> Prefs => prefs ??= File.Exists(file)
			? File.ReadAllLines(file).Select(l => l.Split('=', 2)).ToDictionary(p => p[0], p => p[1])
			: new Dictionary<string, string>();

		public static bool HasKey(string key) => Prefs.ContainsKey(key);
		public static string GetString(string key) => Prefs.TryGetValue(key, out string value) ? value : "";
		public static void SetString(string key, string value) => Prefs[key] = value ?? "";
		public static void Save() => File.WriteAllLines(file, Prefs.Select(p => p.Key + "=" + p.Value));
	}

	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));
		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/// <summary>Posts at once and holds the reply, so the coroutine that yields it has it on its next step.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		public string error, text;

		public WWW(string url, WWWForm form)
		{
			try
			{
				HttpResponseMessage reply = client.PostAsync(url, new FormUrlEncodedContent(form.fields)).Result;
				text = reply.Content.ReadAsStringAsync().Result;
				if (!reply.IsSuccessStatusCode) error = (int)reply.StatusCode + " " + reply.ReasonPhrase;
			}
			catch (Exception e)
			{
				error = e.GetBaseException().Message;
			}
		}
	}
}
