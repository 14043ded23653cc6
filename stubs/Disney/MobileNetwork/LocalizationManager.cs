// Stand-in for the framework's localization manager: looks tags up in the table of src/Resources/Localization.json.
using System.Collections.Generic;

namespace Disney.MobileNetwork
{
    public class LocalizationManager
    {
        private readonly IDictionary<string, string> m_table;

        public LocalizationManager(IDictionary<string, string> _table)
        {
            m_table = _table;
        }

        /// <summary>
        /// The text for _tag, or the tag itself when the table lacks it.
        /// </summary>
        public string GetString(string _tag)
        {
            string text;
            return m_table.TryGetValue(_tag, out text) ? text : _tag;
        }
    }
}
