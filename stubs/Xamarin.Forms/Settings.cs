// Stand-in for Xam.Plugins.Settings: keeps the settings in a JSON file
using System;
using System.IO;
using Newtonsoft.Json.Linq;
using Plugin.Settings.Abstractions;

namespace Plugin.Settings.Abstractions
{
	public interface ISettings
	{
		T GetValueOrDefault<T>(string key, T defaultValue);
		void AddOrUpdateValue<T>(string key, T value);
	}
}

namespace Plugin.Settings
{
	public class CrossSettings : ISettings
	{
		public static ISettings Current { get; } = new CrossSettings();
		/// <summary>
		/// Stores values in a JSON file under ApplicationData, while the plugin uses each
		/// platform's own preference store.
		/// </summary>
		readonly string _path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create) + "/Plugin.Settings.json";
		JObject Values => JObject.Parse(File.Exists(_path) ? File.ReadAllText(_path) : "{}");

		public T GetValueOrDefault<T>(string key, T defaultValue) => Values.TryGetValue(key, out var value) ? value.ToObject<T>() : defaultValue;

		public void AddOrUpdateValue<T>(string key, T value)
		{
			var values = Values;
			values[key] = JToken.FromObject(value);
			File.WriteAllText(_path, values.ToString());
		}
	}
}
