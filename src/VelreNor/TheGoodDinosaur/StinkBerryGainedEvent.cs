/*
 * Event subtype with no extra fields, relying entirely on ActivePowerupGainedEvent's constructor.
 */
namespace VelreNor.TheGoodDinosaur
{
	public class StinkBerryGainedEvent : ActivePowerupGainedEvent
	{
		public StinkBerryGainedEvent(Powerup _powerup, EventState _eventState)
			: base(_powerup, _eventState)
		{

		}
	}
}
