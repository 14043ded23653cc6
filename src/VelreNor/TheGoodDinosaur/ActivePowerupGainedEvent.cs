using Disney.LaunchPadFramework;

namespace VelreNor.TheGoodDinosaur
{
	/// <summary>
	/// Base of the events sent when an active power-up is gained or runs out.
	/// </summary>
	public class ActivePowerupGainedEvent : BaseEvent
	{
		public Powerup Powerup { get; private set; }
		public EventState EventState { get; private set; }

		public ActivePowerupGainedEvent(Powerup _powerup, EventState _eventState)
		{
			Powerup = _powerup;
			EventState = _eventState;
		}
	}
}
