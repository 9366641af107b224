/*
 * Records are found by type through the types map or by key through the keys map; both give a file
 * name. Reads are cached per file name, so later Gets return the same object until a Set replaces
 * it. Set writes to disk at once.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

namespace InhumanTools
{
    /// <summary>
    /// Keeps each record in its own XML file under the path; a record never saved comes from Resources/Settings.
    /// </summary>
    public class Settings<TKey>
    {
        private string _path;
        private Dictionary<TKey, string> _keys;
        private Dictionary<Type, string> _types;
        private Dictionary<string, object> _cache = new Dictionary<string, object>();

        public Settings(string name, string path, Dictionary<TKey, string> keys, Dictionary<Type, string> types)
        {
            _path = path;
            _keys = keys;
            _types = types;
        }

        public T Get<T>()
        {
            // A type with no entry in the map throws KeyNotFoundException.
            return Load<T>(_types[typeof(T)]);
        }

        public T Get<T>(TKey key)
        {
            return Load<T>(_keys[key]);
        }

        public void Set<T>(T data)
        {
            Save(_types[typeof(T)], data);
        }

        public void Set<T>(TKey key, T data)
        {
            Save(_keys[key], data);
        }

        private T Load<T>(string fileName)
        {
            object data;
            // A cache hit returns the same object, so changes made to it without Set show in later
            // Gets but are not saved.
            if (_cache.TryGetValue(fileName, out data))
            {
                return (T)data;
            }

            var serializer = new XmlSerializer(typeof(T));
            string file = Path.Combine(_path, fileName + ".xml");
            if (File.Exists(file))
            {
                using (var reader = new StreamReader(file))
                {
                    data = serializer.Deserialize(reader);
                }
            }
            else
            {
                TextAsset asset = Resources.Load<TextAsset>("Settings/" + fileName);
                // With no asset either, a new T from its parameterless constructor is cached but
                // not written to disk.
                data = asset != null ? serializer.Deserialize(new StringReader(asset.text)) : Activator.CreateInstance<T>();
            }

            _cache[fileName] = data;
            return (T)data;
        }

        private void Save<T>(string fileName, T data)
        {
            // Makes the folder when it is missing; if it already exists, nothing changes.
            Directory.CreateDirectory(_path);
            using (var writer = new StreamWriter(Path.Combine(_path, fileName + ".xml")))
            {
                new XmlSerializer(typeof(T)).Serialize(writer, data);
            }
            // Caching the saved object keeps later Gets from rereading the file.
            _cache[fileName] = data;
        }
    }
}
