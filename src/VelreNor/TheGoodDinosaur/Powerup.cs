using UnityEngine;

namespace VelreNor.TheGoodDinosaur
{
	/// <summary>
	/// A power-up pickup in the level.
	/// </summary>
	public class Powerup : MonoBehaviour
	{
	}
}
