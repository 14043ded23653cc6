// Stand-in for the framework's state machine pre-update event.
namespace Disney.LaunchPadFramework.FSM
{
    public class StatePreUpdateEvent : BaseEvent
    {
    }
}
