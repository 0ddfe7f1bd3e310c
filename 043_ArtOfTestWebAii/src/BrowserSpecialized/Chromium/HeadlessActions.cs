/*
 * Inherits all command handling from the Chromium actions and makes the four annotation overrides
 * no-ops, so annotation calls on a headless browser return without sending anything.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;

namespace ArtOfTest.WebAii.BrowserSpecialized.Chromium
{
    internal class HeadlessActions : ChromiumActions
    {
        public HeadlessActions(Browser associatedBrowser)
            : base(associatedBrowser)
        {
        }

        #region Actions

        public override void AnnotateElement(Element targetElement, string message)
        {
            return;
        }

        public override void AnnotateMessage(string message)
        {
            return;
        }

        #endregion

        internal override void AnnotateMessage(string message, bool isNative)
        {
        }

        internal override void AnnotateElement(Element targetElement, string message, bool isNative)
        {
        }
    }
}
