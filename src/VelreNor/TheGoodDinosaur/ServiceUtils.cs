using UnityEngine;
using Disney.MobileNetwork;
using Disney.LaunchPadFramework;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Creates the game's own services and reads localized text through them.
    /// </summary>
    public static class ServiceUtils
    {
        /// <summary>
        /// Registers the global EventDispatcher, the GameFlowStateMachine and the StoryModeManager.
        /// </summary>
        public static void CreateGameServices()
        {
            Service.Set<EventDispatcher>(new EventDispatcher());
            Service.Set<GameFlowStateMachine>(new GameObject("GameFlowStateMachine").AddComponent<GameFlowStateMachine>());
            Service.Set<StoryModeManager>(new StoryModeManager());
        }

        /// <summary>
        /// The localized text of the tag, or the fallback while no LocalizationManager is registered
        /// or its table lacks the tag.
        /// </summary>
        /// <param name="_tag">Localization tag</param>
        /// <param name="_fallback">Text to use when the tag has no localized text</param>
        public static string LocalizeString(string _tag, string _fallback)
        {
            if (!Service.IsSet<LocalizationManager>())
                return _fallback;

            string text = Service.Get<LocalizationManager>().GetString(_tag);
            return text == _tag ? _fallback : text;
        }
    }
}
