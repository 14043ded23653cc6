namespace VelreNor.TheGoodDinosaur
{
	/// <summary>
	/// Whether a power-up event marks the start or the end of its effect.
	/// </summary>
	public enum EventState
	{
		START,
		END
	}
}
