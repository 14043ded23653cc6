// Stand-in for the framework's logger: prints "[LEVEL] Context: message" to the console at or above the configured level.
using System;
using System.Collections.Generic;

namespace Disney.LaunchPadFramework
{
    public class Logger
    {
        private static readonly string[] LEVELS = { "DEBUG", "INFO", "WARNING", "FATAL" };

        private static int m_level;

        /// <summary>
        /// Sets the level from the settings' "Level" (DEBUG, INFO, WARNING or FATAL).
        /// </summary>
        public void Configure(IDictionary<string, object> _settings)
        {
            object level;
            if (_settings.TryGetValue("Level", out level))
                m_level = Array.IndexOf(LEVELS, level.ToString().ToUpper());
        }

        public static void LogDebug(object _context, string _message)
        {
            Log(0, _context, _message);
        }

        public static void LogInfo(object _context, string _message)
        {
            Log(1, _context, _message);
        }

        public static void LogWarning(object _context, string _message)
        {
            Log(2, _context, _message);
        }

        public static void LogFatal(object _context, string _message)
        {
            Log(3, _context, _message);
        }

        private static void Log(int _level, object _context, string _message)
        {
            if (_level >= m_level)
                Console.WriteLine("[" + LEVELS[_level] + "] " + (_context == null ? "null" : _context.GetType().Name) + ": " + _message);
        }
    }
}
