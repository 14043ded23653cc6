/*
 * Builds dialogs from the UI/Dialog prefab as children of this singleton. Their title and message
 * come from ServiceUtils.LocalizeString with the tag as fallback, so an untranslated tag shows as
 * itself. Each dialog shown raises a counter that its closing lowers, and DialogShown reads that
 * counter. The overlay is one Image object, made lazily and then reused by every later show and
 * hide.
 */
using UnityEngine;
using UnityEngine.UI;
using Disney.LaunchPadFramework.Utility.DesignPatterns;

namespace VelreNor.TheGoodDinosaur
{
    /// <summary>
    /// Shows dialogs from the UI/Dialog prefab under itself until their Confirm or Cancel button
    /// closes them, and a blocking overlay while work is pending.
    /// </summary>
    public class DialogManager : Singleton<DialogManager>
    {
        /// <summary>
        /// Open dialogs. DisplayDialog raises it and CloseDialog lowers it only on a dialog's first
        /// close.
        /// </summary>
        private int m_dialogCount;
        private GameObject m_overlay;

        public bool DialogShown { get { return m_dialogCount > 0; } }

        public static DialogConfig QuitDialogConfig()
        {
            return new DialogConfig()
            {
                TitleTag = "DIALOG_QUIT_TITLE",
                MessageTag = "DIALOG_QUIT_BODY",
                ConfirmAction = Application.Quit
            };
        }

        public void DisplayDialog(DialogConfig _config)
        {
            GameObject dialog = Instantiate(Resources.Load<GameObject>("UI/Dialog"));
            dialog.transform.SetParent(transform, false);
            dialog.transform.FindChild("Title").GetComponent<Text>().text = ServiceUtils.LocalizeString(_config.TitleTag, _config.TitleTag);

            string message = ServiceUtils.LocalizeString(_config.MessageTag, _config.MessageTag);
            // With no Replacements the message is shown unformatted, so literal braces stay as
            // written.
            dialog.transform.FindChild("Message").GetComponent<Text>().text = (_config.Replacements == null) ? message : string.Format(message, _config.Replacements);

            m_dialogCount++;
            // Confirm runs the optional action before closing, so QuitDialogConfig calls
            // Application.Quit first.
            dialog.transform.FindChild("Confirm").GetComponent<Button>().onClick.AddListener(() =>
            {
                if (_config.ConfirmAction != null)
                {
                    _config.ConfirmAction();
                }
                CloseDialog(dialog);
            });
            dialog.transform.FindChild("Cancel").GetComponent<Button>().onClick.AddListener(() => CloseDialog(dialog));
        }

        private void CloseDialog(GameObject _dialog)
        {
            // Deactivated at once, so a second tap before the end-of-frame destroy is ignored.
            if (_dialog.activeSelf)
            {
                _dialog.SetActive(false);
                Destroy(_dialog);
                m_dialogCount--;
            }
        }

        public void ShowOverlay()
        {
            if (m_overlay == null)
            {
                // Made once and kept; later calls only reactivate it.
                m_overlay = new GameObject("Overlay");
                m_overlay.AddComponent<Image>();
                m_overlay.transform.SetParent(transform, false);
            }
            m_overlay.SetActive(true);
        }

        public void HideOverlay()
        {
            // Hiding before any show does nothing.
            if (m_overlay != null)
            {
                m_overlay.SetActive(false);
            }
        }
    }
}
