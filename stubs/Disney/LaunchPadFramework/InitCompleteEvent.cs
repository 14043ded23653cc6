// Stand-in for the framework's event sent once every init action has run.
namespace Disney.LaunchPadFramework
{
    public class InitCompleteEvent : BaseEvent
    {
    }
}
