// Stand-in for the framework's loading progress event.
namespace Disney.LaunchPadFramework
{
    public class LoadingProgressEvent : BaseEvent
    {
    }
}
