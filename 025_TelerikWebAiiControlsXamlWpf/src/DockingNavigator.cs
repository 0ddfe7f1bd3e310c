using ArtOfTest.WebAii.Controls.Xaml;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Test wrapper over the docking switcher. Header and preview values are read through
    /// automation properties; the two lists are located by their template part names.
    /// </summary>
    public class DockingNavigator : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        #region Static [Attached/Dependency] Properties

        /// <summary>
        /// The names given here must match the automation property names the control exposes. The
        /// declared type drives the cast in the matching getter.
        /// </summary>
        private static ArtOfTest.WebAii.Silverlight.AutomationProperty previewWidthProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty(
               "PreviewWidth",
               typeof(double));

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty previewHeightProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty(
               "PreviewHeight",
               typeof(double));

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty activePanesListBoxHeaderProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty(
               "ActivePanesListBoxHeader",
               typeof(string));

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty activeDocumentsListBoxHeaderProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty(
               "ActiveDocumentsListBoxHeader",
               typeof(string));

        private static ArtOfTest.WebAii.Silverlight.AutomationProperty previewHeaderProperty = new ArtOfTest.WebAii.Silverlight.AutomationProperty(
               "PreviewHeader",
               typeof(string));

        #endregion

        #region Constructor

        public DockingNavigator() { }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value of the PreviewWidth control property.
        /// </summary>
        public double PreviewWidth
        {
            get
            {
                // Each read queries the live control, so the value reflects its current state
                // rather than a cached copy.
                return (double)GetProperty(previewWidthProperty);
            }
        }

        /// <summary>
        /// Gets the value of the PreviewHeight control property.
        /// </summary>
        public double PreviewHeight
        {
            get
            {
                return (double)GetProperty(previewHeightProperty);
            }
        }

        /// <summary>
        /// Gets the value of the ActivePanesListBoxHeader control property.
        /// </summary>
        public string ActivePanesListBoxHeader
        {
            get
            {
                return (string)GetProperty(activePanesListBoxHeaderProperty);
            }
        }

        /// <summary>
        /// Gets the value of the ActiveDocumentsListBoxHeader control property.
        /// </summary>
        public string ActiveDocumentsListBoxHeader
        {
            get
            {
                return (string)GetProperty(activeDocumentsListBoxHeaderProperty);
            }
        }

        /// <summary>
        /// Gets the value of the PreviewHeader control property.
        /// </summary>
        public string PreviewHeader
        {
            get
            {
                return (string)GetProperty(previewHeaderProperty);
            }
        }

        /// <summary>
        /// Gets the RadListBox having active documents.
        /// </summary>
        /// <value>A RadListBox object representing the actual control.</value>
        public DockingNavigatorListBox ActiveDocumentsListBox
        {
            get
            {
                // A new search runs on every access, so a list rebuilt by the control is found
                // again. If no element carries this part name, the result depends on how
                // Find.ByName handles a miss.
                return Find.ByName<DockingNavigatorListBox>("PART_ActiveDocumentsList");
            }
        }

        /// <summary>
        /// Gets the RadListBox having active panes.
        /// </summary>
        /// <value>A RadListBox object representing the actual control.</value>
        public DockingNavigatorListBox ActivePanesListBox
        {
            get
            {
                // This lookup works the same way as the documents list and uses its own part name.
                return Find.ByName<DockingNavigatorListBox>("PART_ActivePanesList");
            }
        }
        #endregion
    }
}
