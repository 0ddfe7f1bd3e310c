/*
 * Dismisses a Firefox alert by invoking the OK button element it was given, and does nothing when
 * that element is null.
 */
using System.Windows.Automation;
using ArtOfTest.Common.Extensions;
using Microsoft.Win32;

namespace ArtOfTest.WebAii.Win32.Dialogs
{
    class FirefoxAlertHandlePerformer : IDialogHandlePerformer
    {
        private AutomationElement _okButton;

        public FirefoxAlertHandlePerformer(AutomationElement okButton)
        {
            _okButton = okButton;
        }

        public void Perform()
        {
            if (_okButton == null)
                return;

            _okButton.PerformInvoke();
        }
    }
}
