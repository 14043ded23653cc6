using System;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// What a dialog shows: localization tags for its title and message, the texts put into the
    /// message's {0}, {1}... and what its Confirm button does before the dialog closes.
    /// </summary>
    public class DialogConfig
    {
        public string TitleTag;
        public string MessageTag;
        public string[] Replacements;
        public Action ConfirmAction;
    }
}
