/*
 * Sets this object's Text to a localized header. In story mode it reads the StoryModeManager
 * service's last time and shows level complete or failed. Other modes show a generic results
 * header.
 */
using UnityEngine;
using UnityEngine.UI;
using Disney.MobileNetwork;

namespace VelreNor.TheGoodDinosaur
{
	[RequireComponent(typeof(Text))]
	public class ResultsHeader : IResultComponent
	{
		#region Methods

		public override void UpdateVisibility()
		{
			this.gameObject.SetActive(true);
		}

		public override void Refresh()
		{
			if (GameController.LevelGenerator == LevelGeneratorEnum.STORY)
			{
				float timeRemaining = Service.Get<StoryModeManager>().LastTime;
				string str = string.Empty;

				// Only a strictly positive time counts as complete, so a time of exactly zero
				// shows the failed message.
				if (timeRemaining > 0f)
				{
					str = ServiceUtils.LocalizeString("RESULT_LEVEL_COMPLETE", "LEVEL COMPLETE");
				}
				else
				{
					str = ServiceUtils.LocalizeString("RESULT_LEVEL_FAILED", "LEVEL FAILED");
				}

				GetComponent<Text>().text = str;
			}
			else
			{
				string str = ServiceUtils.LocalizeString("RESULT_HEADER", "RESULTS");
				GetComponent<Text>().text = str;
			}
		}
		#endregion
	}
}
