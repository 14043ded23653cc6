// Stand-in for the framework's configurator: reads src/Resources/Configuration.json into Dictionary<string,object> and ArrayList.
using System.Collections;
using System.Collections.Generic;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace Disney.LaunchPadFramework
{
    /// <summary>
    /// The file holds "TargetSku" and "Systems": a system is enabled when it is listed there, with its settings.
    /// </summary>
    public class Configurator
    {
        private Dictionary<string, object> m_configuration;

        public string TargetSku
        {
            get { return (string)m_configuration["TargetSku"]; }
        }

        private Dictionary<string, object> Systems
        {
            get { return (Dictionary<string, object>)m_configuration["Systems"]; }
        }

        /// <summary>
        /// Loads the configuration file.
        /// </summary>
        /// <param name="_reload">Not used by the stand-in.</param>
        public void Init(bool _reload)
        {
            m_configuration = (Dictionary<string, object>)ToPlain(JToken.Parse(Resources.Load<TextAsset>("Configuration").text));
        }

        public bool IsSystemEnabled(string _system)
        {
            return Systems.ContainsKey(_system);
        }

        public IDictionary<string, object> GetDictionaryForSystem(string _system)
        {
            return (IDictionary<string, object>)Systems[_system];
        }

        /// <summary>
        /// JSON objects become Dictionary<string,object>, arrays ArrayList, values their plain value.
        /// </summary>
        private static object ToPlain(JToken _token)
        {
            if (_token is JObject)
            {
                Dictionary<string, object> dictionary = new Dictionary<string, object>();
                foreach (JProperty property in ((JObject)_token).Properties())
                    dictionary[property.Name] = ToPlain(property.Value);
                return dictionary;
            }
            if (_token is JArray)
            {
                ArrayList list = new ArrayList();
                foreach (JToken item in _token)
                    list.Add(ToPlain(item));
                return list;
            }
            return ((JValue)_token).Value;
        }
    }
}
