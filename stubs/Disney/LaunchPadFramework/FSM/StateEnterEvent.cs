// Stand-in for the framework's state machine enter event.
namespace Disney.LaunchPadFramework.FSM
{
    public class StateEnterEvent : BaseEvent
    {
    }
}
