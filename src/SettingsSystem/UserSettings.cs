/*
 * A static front for a Settings<Keys> store under the app's persistent data path. The static
 * constructor maps each enum key and each settings type to the same storage name, so Get<T>() by
 * type and Get<T>(key) reach the same entry. For example, typeof(UserPrefs) and Keys.UserPrefs
 * both map to "UserPrefs". The public methods only forward to that store.
 */
using UnityEngine;
using InhumanTools;
using EscapeEngine;

namespace SettingsSystem
{
	public class UserSettings
	{
        private static Settings<Keys> _settings;
		public enum Keys
		{
			/// <summary>
			/// None has no entry in either dictionary.
			/// </summary>
			None, 
            GamePacks,
            UserPrefs,
            UserData,
            CollectedItems,
		}
		
		static UserSettings()
		{
            string name = "UserSettings";
            string path = Application.persistentDataPath + "/UserSettings";
            
            var dictionaryKeys = new System.Collections.Generic.Dictionary<Keys, string>()
			{
                {Keys.GamePacks,     "PackConfig"}, 
				{Keys.UserPrefs,     "UserPrefs"}, 
                {Keys.UserData,      "UserData"}, 
                {Keys.CollectedItems, "CollectedItems"}, 
			};

			var dictionaryTypes = new System.Collections.Generic.Dictionary<System.Type, string>()
			{
                {typeof(GamePacks), "PackConfig"}, 
                {typeof(UserPrefs),     "UserPrefs"}, 
                {typeof(UserData),     "UserData"}, 
                {typeof(ItemSettings), "CollectedItems"}, 
			};

            _settings = new Settings<Keys>(name, path, dictionaryKeys,dictionaryTypes);
            
            // Each type is read and written back once at startup, before any caller can reach the
            // store.
            var pack = _settings.Get<GamePacks>();
            _settings.Set(pack);

            var prefs = _settings.Get<UserPrefs>();
            _settings.Set(prefs);

            var userData = _settings.Get<UserData>();
            _settings.Set(userData);

            var itemSettings = _settings.Get<ItemSettings>();
            _settings.Set(itemSettings);
        }
        
        public static T Get<T>(Keys key)
        {
            return _settings.Get<T>(key);
        }

        public static T Get<T>()
        {
            return _settings.Get<T>();
        }

        public static void Set<T>(Keys key, T data)
        {
            _settings.Set(key,data);
        }

        public static void Set<T>(T data)
        {
            _settings.Set(data);
        }
	}
}
