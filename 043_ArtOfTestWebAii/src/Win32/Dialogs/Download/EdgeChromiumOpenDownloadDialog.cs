/*
 * Handles the Edge Chromium prompt that offers to open or save a download.
 * MatchesUIAutomationElement must succeed first, because it builds the performer from the dismiss
 * button given to the constructor and the open, save-as and options buttons found in the matched
 * element. Handle then runs that performer once, unless a handler delegate is set, which replaces
 * it.
 */
using System;
using ArtOfTest.Common.Win32;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Win32.Dialogs.DialogMatchDialogTypeContracts;

namespace ArtOfTest.WebAii.Win32.Dialogs.Download
{
    internal class EdgeChromiumOpenDownloadDialog : BaseDialog, IDialog
    {
        private IDialogHandlePerformer handlePerformer;

        public EdgeChromiumOpenDownloadDialog(Browser parentBrowser, DialogButton dismissButton) : base(parentBrowser, dismissButton)
        {
        }

        public override bool IsDialogActive(WindowCollection dialogs)
        {
            // Returns false for any window collection, whatever it contains.
            return false;
        }

        public override void Handle()
        {
            OnBeforeHandle(new EventArgs());

            if (HandlerDelegate != null)
            {
                HandlerDelegate(this);
                return;
            }

            try
            {
                // Without a prior successful match there is no performer, so Handle does nothing.
                if (handlePerformer != null)
                {
                    handlePerformer.Perform();
                    // The state is set only after Perform returns; an exception is swallowed and
                    // leaves the state unchanged.
                    CurrentState = DialogCurrentState.Handled;
                }
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// Determines if a dialog matches the given AutomationElement.
        /// </summary>
        /// <param name="element">The element of that dialog.</param>
        /// <returns>True if the given element matches a dialog.</returns>
        /// <remarks>When called, the handle performer is constructed.</remarks>
        public override bool MatchesUIAutomationElement(System.Windows.Automation.AutomationElement element)
        {
            var match = DialogMatchProvider?.CreateDialogMatch<IEdgeChromiumDownloadOpenDialogMatch>(BrowserType.EdgeChromium, element);

            if (match != null && match.Success)
            {
                // The dismiss button comes from the constructor, while the other three come from
                // this match, so each new match replaces the performer.
                handlePerformer = new EdgeChromiumOpenDownloadDialogPerformer(
                    ParentBrowser.Window,
                    DismissButton,
                    match.OpenButton,
                    match.SaveAsButton,
                    match.OptionsButton);


                return true;
            }
            return false;
        }
    }
}
