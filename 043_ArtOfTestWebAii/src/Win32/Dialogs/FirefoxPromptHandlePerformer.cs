/*
 * Answers a Firefox prompt by typing text through the desktop keyboard and then invoking the given
 * button.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using ArtOfTest.WebAii.Core;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class FirefoxPromptHandlePerformer : IPromptHandlePerformer
    {
        private AutomationElement _button;
        private AutomationElement _edit;

        public FirefoxPromptHandlePerformer(AutomationElement button, AutomationElement edit)
        {
            _button = button;
            _edit = edit;
        }

        public void Perform(string text)
        {
            // Typing goes to whichever control currently has keyboard focus; null or empty text
            // types nothing.
            Desktop desktop = new Desktop(Manager.Current);

            // Type / Set Text
            if (text != null && !string.IsNullOrEmpty(text)) 
                desktop.KeyBoard.TypeText(text, 10);

            // Typing happens before this check, so a null button still leaves the text typed but
            // presses nothing.
            if (_button == null)
                return;

            // click on the ok button
            _button.PerformInvoke();
        }
    }
}
