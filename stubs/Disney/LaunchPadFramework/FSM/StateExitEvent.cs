// Stand-in for the framework's state machine exit event.
namespace Disney.LaunchPadFramework.FSM
{
    public class StateExitEvent : BaseEvent
    {
    }
}
