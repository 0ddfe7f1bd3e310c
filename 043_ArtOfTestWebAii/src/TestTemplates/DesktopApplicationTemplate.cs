using ArtOfTest.WebAii.DesktopAutomation;
using ArtOfTest.WebAii.DesktopAutomation.Controls;
using ArtOfTest.WebAii.DesktopAutomation.FindExpressions;
using ArtOfTest.WebAii.Win32.Dialogs;

namespace ArtOfTest.WebAii.TestTemplates
{
    /// <summary>
    /// Ties a page model to the DesktopApplication that contains it.
    /// </summary>
    public class DesktopApplicationTemplate
    {
        private DesktopApplication ownerApplication;

        /// <summary>
        /// Construct an instance of the DesktopApplicationTemplate class
        /// </summary>
        /// <param name="ownerApplication">An instance of the DesktopApplication that containst this DesktopApplicationTemplate</param>
        public DesktopApplicationTemplate(DesktopApplication ownerApplication)
        {
            // Stored as given and exposed through OwnerApplication; the constructor does not check
            // it for null.
            this.ownerApplication = ownerApplication;
        }

        public DesktopApplication OwnerApplication
        {
            get { return ownerApplication; }
        }

    }
}
