// Stand-in for the framework's state machine update event.
namespace Disney.LaunchPadFramework.FSM
{
    public class StateUpdateEvent : BaseEvent
    {
    }
}
