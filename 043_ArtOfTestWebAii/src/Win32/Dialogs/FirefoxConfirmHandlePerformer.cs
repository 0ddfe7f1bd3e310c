/*
 * Answers a Firefox confirm dialog by invoking whichever button element it was given; a null
 * button makes Perform do nothing.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using Microsoft.Win32;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class FirefoxConfirmHandlePerformer : IDialogHandlePerformer
    {
        private AutomationElement _button;

        public FirefoxConfirmHandlePerformer(AutomationElement button)
        {
            _button = button;
        }

        public void Perform()
        {
            if (_button == null)
                return;

            _button.PerformInvoke();
        }
    }
}
