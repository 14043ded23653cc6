// Stand-in for the framework's event base class.
namespace Disney.LaunchPadFramework
{
    public class BaseEvent
    {
    }
}
