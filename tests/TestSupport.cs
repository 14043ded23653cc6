using System;
using System.IO;
using Disney.MobileNetwork;
using UnityEngine;
using Xunit;

// The engine stand-in is one static scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    /// <summary>
    /// Each test starts from an empty scene and no saved data, and leaves an empty scene behind.
    /// </summary>
    public abstract class GameTest : IDisposable
    {
        private readonly string m_dataPath = Path.Combine(Path.GetTempPath(), "GameTests", Guid.NewGuid().ToString("N"));

        protected GameTest()
        {
            EngineLoop.Reset();
            Directory.CreateDirectory(m_dataPath);
            Application.persistentDataPath = m_dataPath;
            EncryptedPlayerPrefs.Load();
        }

        /// <summary>
        /// Runs frames of 1/60 s for the given time.
        /// </summary>
        protected static void Step(float seconds)
        {
            for (int frame = 0; frame < Math.Round(seconds * 60f); frame++)
            {
                EngineLoop.Step(1f / 60f);
            }
        }

        /// <summary>
        /// Starts the game as the example does, with the player's age saved first when one is given.
        /// </summary>
        protected static void Boot(int age = -1)
        {
            if (age >= 0)
            {
                EncryptedPlayerPrefs.SetInt(AgeGateManager.PREFS_USER_AGE_KEY, age);
                EncryptedPlayerPrefs.Save();
            }
            new GameObject("GameBootstrapper").AddComponent<GameBootstrapper>();
            Step(2.5f);
        }

        public void Dispose()
        {
            EngineLoop.Reset();
            Directory.Delete(m_dataPath, true);
        }
    }
}
