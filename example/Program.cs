// The start: does Unity's part and no more. It puts the game's bootstrapper on a new object, as the boot
// scene does, and runs the frame loop for about 2.5 s of 60 fps frames.
using System;
using Disney.LaunchPadFramework;
using Disney.LaunchPadFramework.FSM;
using Disney.MobileNetwork;
using UnityEngine;
using VelreNor.TheGoodDinosaur;

new GameObject("GameBootstrapper").AddComponent<GameBootstrapper>();
for (int frame = 0; frame < 150; frame++)
{
    EngineLoop.Step(1f / 60f);
}

GameFlowStateMachine.State state = Service.Get<GameFlowStateMachine>().GameState;
int preUpdates = 0, updates = 0;
state.EventDispatcher.AddListener<StatePreUpdateEvent>(_evt => { preUpdates++; return false; });
state.EventDispatcher.AddListener<StateUpdateEvent>(_evt => { updates++; return false; });
for (int frame = 0; frame < 10; frame++)
{
    EngineLoop.Step(1f / 60f);
}
Console.WriteLine("State machine in " + state.Name + ": " + preUpdates + " pre-update and " + updates + " update events in 10 frames");
