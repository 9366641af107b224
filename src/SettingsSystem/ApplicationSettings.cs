/*
 * Loads each settings type from the XML text asset Settings/<type name> under Resources on first
 * request, then caches it by type so later calls return the same object.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace SettingsSystem
{
    public static class ApplicationSettings
    {
        private static Dictionary<Type, object> _settings = new Dictionary<Type, object>();

        public static T Get<T>()
        {
            object data;
            if (!_settings.TryGetValue(typeof(T), out data))
            {
                TextAsset asset = Resources.Load<TextAsset>("Settings/" + typeof(T).Name);
                // A missing asset leaves asset null, and reading asset.text then throws.
                data = new XmlSerializer(typeof(T)).Deserialize(new StringReader(asset.text));
                _settings[typeof(T)] = data;
            }
            return (T)data;
        }
    }
}
