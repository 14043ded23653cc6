// Stand-in for the framework's encrypted player prefs: the values are kept as plain "key=value" lines
// (not encrypted) in a file under Application.persistentDataPath.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Disney.MobileNetwork
{
    public static class EncryptedPlayerPrefs
    {
        private const string FILE_NAME = "EncryptedPlayerPrefs.txt";

        private static string FilePath
        {
            get { return Path.Combine(Application.persistentDataPath, FILE_NAME); }
        }

        /// <summary>
        /// Replaces the values in memory by the saved ones (none when nothing was saved).
        /// </summary>
        public static void Load()
        {
            Dictionary<string, int> prefs = StandInState.Instance.Prefs;
            prefs.Clear();
            if (!File.Exists(FilePath))
                return;
            foreach (string line in File.ReadAllLines(FilePath))
            {
                int split = line.LastIndexOf('=');
                prefs[line.Substring(0, split)] = int.Parse(line.Substring(split + 1));
            }
        }

        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllLines(FilePath, StandInState.Instance.Prefs.Select(p => p.Key + "=" + p.Value));
        }

        public static int GetInt(string _key, int _defaultValue)
        {
            int value;
            return StandInState.Instance.Prefs.TryGetValue(_key, out value) ? value : _defaultValue;
        }

        public static void SetInt(string _key, int _value)
        {
            StandInState.Instance.Prefs[_key] = _value;
        }
    }
}
