/*
 * Tests the components that tie animators, tweens and per-frame updates to the game flow:
 * AnimationOptimizer, GameStateObjectManager with GameStateAnimatorObject, GameStateUpdate and the
 * powerup-gained events. Objects are built in code inactive, then activated as a scene would load
 * them. The tests drive them by dispatching state enter and exit events on the current game state,
 * changing the static speed scales in GameDeltaTime, and stepping frames. xUnit builds a new
 * instance for each test, so the constructor resets those static scales before every test.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.FSM;
using Disney.MobileNetwork;
using UnityEngine;
using VelreNor.TheGoodDinosaur;
using Xunit;
using static VelreNor.TheGoodDinosaur.DeltaTimeImpact;

namespace Tests
{
    public class GameStateTests : GameTest
    {
        public GameStateTests()
        {
            // Static game state: each test starts from the defaults.
            GameDeltaTime.ObstacleSpeedScale = 1f;
            GameDeltaTime.CharacterSpeedScale = 1f;
        }

        /// <summary>An object of that impact, its animator and tween on a child, set up inactive as a scene loads it.</summary>
        private static GameStateAnimatorObject MakeAnimated(DeltaTimeImpact _impact, bool _childActive = true)
        {
            GameObject root = new GameObject(_impact.ToString());
            root.SetActive(false);
            GameObject model = new GameObject("Model");
            model.transform.SetParent(root.transform);
            model.AddComponent<Animator>();
            model.AddComponent<iTween>();
            model.SetActive(_childActive);
            GameStateAnimatorObject animated = root.AddComponent<GameStateAnimatorObject>();
            animated.DeltaTimeImpact = _impact;
            root.SetActive(true);
            return animated;
        }

        private static Animator AnimatorOf(Component _object)
        {
            // includeInactive is true, so an animator on an inactive child is still returned.
            return _object.GetComponentInChildren<Animator>(true);
        }

        private static void BootWithManager()
        {
            Boot();
            new GameObject("GameStateObjectManager").AddComponent<GameStateObjectManager>();
        }

        private static EventDispatcher GameState()
        {
            return Service.Get<GameFlowStateMachine>().GameState.EventDispatcher;
        }

        [Fact]
        public void AnimationOptimizerTurnsTheNearestAnimatorOffWhileUnseen()
        {
            Boot();
            Animator rig = new GameObject("Rig").AddComponent<Animator>();
            Animator body = new GameObject("Body").AddComponent<Animator>();
            body.transform.SetParent(rig.transform);
            GameObject mesh = new GameObject("Mesh");
            mesh.transform.SetParent(body.transform);
            mesh.AddComponent<AnimationOptimizer>();

            // SendMessage stands in for the renderer's visibility callbacks. Only the nearest
            // animator up the parent chain, Body, is switched, and Rig stays enabled.
            mesh.SendMessage("OnBecameInvisible");
            Assert.True(!body.enabled && rig.enabled);
            mesh.SendMessage("OnBecameVisible");
            Assert.True(body.enabled);

            // With no animator anywhere above it, becoming invisible must not throw; the test
            // passes simply by getting past this line.
            new GameObject("NoAnimator").AddComponent<AnimationOptimizer>().SendMessage("OnBecameInvisible");
        }

        [Fact]
        public void ManagerPausesResumesAndRescalesItsObjects()
        {
            BootWithManager();
            // A second manager in the scene takes no part.
            new GameObject("Duplicate").AddComponent<GameStateObjectManager>();
            // The character's animator is on an inactive child.
            Animator[] all = { AnimatorOf(MakeAnimated(OBSTACLE_IMPACT)), AnimatorOf(MakeAnimated(CHARACTER_IMPACT, false)),
                AnimatorOf(MakeAnimated(NO_IMPACT)) };
            Func<float[]> speeds = () => all.Select(a => a.speed).ToArray();

            Assert.False(AudioManager.RunStopped);
            // The exit event reaches every animator and tween, including the ones on the inactive
            // child, and stops the run audio; the enter event undoes all of it.
            GameState().DispatchEvent(new StateExitEvent());
            Assert.All(all, a => Assert.False(a.enabled || a.GetComponent<iTween>().enabled));
            Assert.True(AudioManager.RunStopped);
            GameState().DispatchEvent(new StateEnterEvent());
            Assert.All(all, a => Assert.True(a.enabled && a.GetComponent<iTween>().enabled));

            // A scale change applies on the next Step, by impact. Obstacle 0.5 sets only the first
            // animator to 0.5, then character 2 sets the second to 2, and NO_IMPACT stays at 1.
            GameDeltaTime.ObstacleSpeedScale = 0.5f;
            Step(1f / 60f);
            Assert.Equal(new[] { 0.5f, 1f, 1f }, speeds());
            GameDeltaTime.CharacterSpeedScale = 2f;
            Step(1f / 60f);
            Assert.Equal(new[] { 0.5f, 2f, 1f }, speeds());

            // Loading pauses the animators only; the tweens keep running.
            Service.Get<EventDispatcher>().DispatchEvent(new LoadingProgressEvent());
            Assert.All(all, a => Assert.True(!a.enabled && a.GetComponent<iTween>().enabled));
        }

        [Fact]
        public void AScaleChangeIsAppliedOnceAndPooledObjectsTakeTheCurrentScale()
        {
            BootWithManager();
            GameStateAnimatorObject obstacle = MakeAnimated(OBSTACLE_IMPACT);
            Animator animator = AnimatorOf(obstacle);

            GameDeltaTime.ObstacleSpeedScale = 0.5f;
            Step(1f / 60f);
            // Stop zeroes the speed, and a later Step with the scale unchanged does not set 0.5
            // again, so a change is applied once, when it happens.
            obstacle.Stop();
            Step(2f / 60f);
            Assert.Equal(0f, animator.speed);

            // OnSpawn picks up the current scale of 0.5, as a pooled object would when it is
            // reused.
            obstacle.OnSpawn();
            Assert.Equal(0.5f, animator.speed);
            // A reset after a pause must leave the animator running.
            obstacle.OnPause();
            obstacle.OnReset();
            Assert.True(animator.enabled);
        }

        [Fact]
        public void ADisabledObjectDropsOutUntilEnabledAgain()
        {
            BootWithManager();
            Animator kept = AnimatorOf(MakeAnimated(OBSTACLE_IMPACT));
            GameObject dropped = MakeAnimated(OBSTACLE_IMPACT).gameObject;
            Animator droppedAnimator = AnimatorOf(dropped.transform);

            // Deactivating before the exit event and the scale change takes the object out of the
            // manager. Its animator and tween stay enabled at speed 1, while the kept one is
            // disabled at 3.
            dropped.SetActive(false);
            GameState().DispatchEvent(new StateExitEvent());
            GameDeltaTime.ObstacleSpeedScale = 3f;
            Step(1f / 60f);
            Assert.True(!kept.enabled && kept.speed == 3f);
            Assert.True(droppedAnimator.enabled && droppedAnimator.GetComponent<iTween>().enabled && droppedAnimator.speed == 1f);

            // Reactivating registers the object again, so the next exit event reaches it.
            dropped.SetActive(true);
            GameState().DispatchEvent(new StateExitEvent());
            Assert.False(droppedAnimator.enabled);
        }

        /// <summary>
        /// Records each call's object name and delta in call order. The list is static and shared,
        /// so the test clears it after Boot.
        /// </summary>
        public class DeltaRecorder : MonoBehaviour, IGameStateUpdate
        {
            public static readonly List<Tuple<string, float>> Calls = new List<Tuple<string, float>>();

            public void OnGameStateUpdate(float _deltaTime)
            {
                Calls.Add(Tuple.Create(name, _deltaTime));
            }
        }

        /// <summary>
        /// The recorders and the GameStateUpdate, with its impact and priority, are all in place
        /// before the object becomes active.
        /// </summary>
        private static void MakeUpdated(string _name, int _recorders, DeltaTimeImpact _impact, EventDispatcher.Priority _priority)
        {
            GameObject updated = new GameObject(_name);
            updated.SetActive(false);
            for (int i = 0; i < _recorders; i++)
                updated.AddComponent<DeltaRecorder>();
            GameStateUpdate update = updated.AddComponent<GameStateUpdate>();
            update.DeltaTimeImpact = _impact;
            update.Priority = _priority;
            updated.SetActive(true);
        }

        [Fact]
        public void GameStateUpdateRelaysTheScaledDeltaByPriority()
        {
            Boot();
            DeltaRecorder.Calls.Clear();
            MakeUpdated("Late", 1, NO_IMPACT, EventDispatcher.Priority.LOW);
            MakeUpdated("Early", 2, OBSTACLE_IMPACT, EventDispatcher.Priority.HIGH);
            GameDeltaTime.ObstacleSpeedScale = 0.5f;

            // HIGH runs before LOW, and every recorder on an object is called, so Early appears
            // twice, then Late. Early's delta follows ObstacleSpeedScale: 0.5 * 1/60 ≈ 0.00833.
            // Late, with NO_IMPACT, gets the raw 1/60, compared to 5 decimal places.
            Step(1f / 60f);
            Assert.Equal(new[] { "Early", "Early", "Late" }, DeltaRecorder.Calls.Select(c => c.Item1));
            Assert.Equal(0.5f / 60f, DeltaRecorder.Calls[1].Item2, 5);
            Assert.Equal(1f / 60f, DeltaRecorder.Calls[2].Item2, 5);
        }

        [Fact]
        public void PowerupGainedEventsReachListenersOfTheirOwnType()
        {
            Boot();
            Powerup powerup = new GameObject("Powerup").AddComponent<Powerup>();
            EventDispatcher dispatcher = Service.Get<EventDispatcher>();
            List<ActivePowerupGainedEvent> received = new List<ActivePowerupGainedEvent>();
            // The same delegate is registered under all five subtypes. Because received must equal
            // sent, each event arrives once, in send order, through its own type's listener rather
            // than through all five.
            Func<ActivePowerupGainedEvent, bool> record = _evt => { received.Add(_evt); return false; };
            dispatcher.AddListener<BerryStormGainedEvent>(record);
            dispatcher.AddListener<ImmunityGainedEvent>(record);
            dispatcher.AddListener<LeechGainedEvent>(record);
            dispatcher.AddListener<SingleHitShieldGainedEvent>(record);
            dispatcher.AddListener<TimedShieldGainedEvent>(record);

            ActivePowerupGainedEvent[] sent = { new BerryStormGainedEvent(powerup, EventState.START),
                new ImmunityGainedEvent(powerup, EventState.END), new LeechGainedEvent(powerup, EventState.START),
                new SingleHitShieldGainedEvent(powerup, EventState.START), new TimedShieldGainedEvent(powerup, EventState.END) };
            foreach (ActivePowerupGainedEvent evt in sent)
                dispatcher.DispatchEvent(evt);

            Assert.Equal(sent, received);
            Assert.All(received, e => Assert.Same(powerup, e.Powerup));
            Assert.Equal(EventState.END, received[1].EventState);
        }
    }
}
