/*
 * Boots the game from a fresh GameBootstrapper and checks from the console log that the init
 * actions, the splash screen and the first FTUE steps happen in order and at the right time. It
 * then checks that the Boot state raises its pre-update and update events once per frame each.
 * Console output is redirected only for the boot steps and is restored in finally.
 */
using System;
using System.IO;
using Disney.LaunchPadFramework.FSM;
using Disney.MobileNetwork;
using UnityEngine;
using VelreNor.TheGoodDinosaur;
using Xunit;

namespace Tests
{
    public class BootTests : GameTest
    {
        [Fact]
        public void BootRunsTheInitActionsThenEntersBootAfterTheSplash()
        {
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            try
            {
                new GameObject("GameBootstrapper").AddComponent<GameBootstrapper>();
                // After 1.4 s the splash is still up and no game state exists; 1.1 s more, 2.5 s
                // in all, gets past it into Boot.
                Step(1.4f);
                Assert.Null(Service.Get<GameFlowStateMachine>().GameState);
                Step(1.1f);
            }
            finally
            {
                Console.SetOut(console);
            }

            string output = log.ToString();
            string[] inOrder = { "InitActionLocalization", "InitActionKochava", "InitActionAdColony", "InitActionMoPub",
                "InitActionHockeyApp", "SPLASH_SCREEN", "FTUE 0 first_boot", "Initialization complete in GameBootstrapper",
                "FTUE 1 splash_screen" };
            int at = 0;
            // Each name is searched for from where the previous one was found, so a string logged
            // ahead of its place fails. found >= at also rejects a -1 for a missing string.
            foreach (string expected in inOrder)
            {
                int found = output.IndexOf(expected, at, StringComparison.Ordinal);
                Assert.True(found >= at, expected + " missing or out of order");
                at = found;
            }
            Assert.Contains("Adding MoPub Ad: BerryBonus", output);

            GameFlowStateMachine.State state = Service.Get<GameFlowStateMachine>().GameState;
            Assert.Equal(StateMachineStates.Boot, state.Name);
            int updates = 0;
            // Pre-update adds 10 and update adds 1, so three frames give 3*10 + 3*1 = 33; a
            // missing or doubled event changes the total.
            state.EventDispatcher.AddListener<StatePreUpdateEvent>(_evt => { updates += 10; return false; });
            state.EventDispatcher.AddListener<StateUpdateEvent>(_evt => { updates++; return false; });
            Step(3f / 60f);
            Assert.Equal(33, updates);
        }
    }
}
