using System;
using System.Collections.Generic;
using Newtonsoft.Json;

namespace ControlLibrary2015.Extensions.JSON
{
    /// <summary>
    /// Flat string-to-string object whose keys keep the last value added.
    /// </summary>
    public class JsonObject
    {
        private Dictionary<string, string> _keys = new Dictionary<string, string>();

        /// <summary>
        /// Add an Json Key to the list of keys
        /// </summary>
        /// <param name="name">Json key name</param>
        /// <param name="value">Json key value</param>
        /// <returns>True if the key was added otherwise false</returns>
        public bool Add(string name, string value)
        {
            // Null or empty names are rejected; duplicates overwrite the earlier value and still
            // report true.
            if (Functions.IsNullOrEmpty(name)) return false;
            if (_keys.ContainsKey(name))
            {
                _keys[name] = value;
                return true;
            }
            else
            {
                _keys.Add(name, value);
                return true;
            }
        }

        /// <summary>
        /// Removes an Json Key from the list of keys to return
        /// </summary>
        /// <param name="name">Json Key name to remove</param>
        /// <returns>True for success</returns>
        public bool Remove(string name)
        {
            // Returns true even when the name was not present; only an empty name gives false.
            if (Functions.IsNullOrEmpty(name)) return false;
            if (_keys.ContainsKey(name))
            {
                _keys.Remove(name);
                return true;
            }
            return true;
        }

        /// <summary>
        /// Returns the Json String
        /// </summary>
        /// <returns></returns>
        public string GetJson()
        {
            List<string> strKeys = new List<string>();
            foreach (var keyPair in _keys)
            {
                // Keys and values are written escaped and always as strings, e.g. {"a":"1"}.
                strKeys.Add(JsonConvert.ToString(keyPair.Key) + ":" + JsonConvert.ToString(keyPair.Value));
            }
            return "{" + string.Join(",", strKeys) + "}";
        }
    }
}
