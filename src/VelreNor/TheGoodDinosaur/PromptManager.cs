using Disney.LaunchPadFramework.Utility.DesignPatterns;
using VelreNor.TheGoodDinosaur.SocialServices;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Shows the start-up prompts, then runs the silent sign-in that comes after them.
    /// </summary>
    public class PromptManager : Singleton<PromptManager>
    {
        /// <summary>
        /// No prompt is defined, so this goes straight on to the auth check.
        /// </summary>
        public void Load()
        {
            Singleton<SocialGameServicesManager>.Instance.CheckAuth();
        }
    }
}
