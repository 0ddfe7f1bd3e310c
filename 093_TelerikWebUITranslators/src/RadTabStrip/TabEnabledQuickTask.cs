/*
 * Captures a tab's enabled flag and text, shows them as a line such as 'Products' is disabled, and
 * turns them into a TabStateVerificationDescriptor that checks the Enabled state. Initialize reads
 * both values from RadTabHtmlControl and returns true for any tab element.
 */
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Core;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;



namespace Telerik.Web.UI.Translators.RadTabStrip
{
    /// <summary>
    /// Represents Quick task for Rad Tab state
    /// </summary>
    public class TabEnabledQuickTask : RadControlQuickTask
    {
        #region Fields (2)

        private bool isEnabled;
        private string tabText;

        #endregion Fields

        #region Properties (1)

        /// <summary>
        /// Gets the display message
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                // Before Initialize runs, this reads '' is disabled, because a null tabText
                // formats as empty.
                return string.Format("'{0}' is {1}", tabText, isEnabled ? "enabled" : "disabled");
            }
        }

        #endregion Properties

        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        /// Gets the task
        /// </summary>
        /// <returns>descriptor</returns>
        public override AutomationDescriptor GetTask()
        {
            // TabState.Enabled selects the state to check, isEnabled is the expected value, and
            // the tab text is passed along with them.
            return new TabStateVerificationDescriptor(ControlElement, TabState.Enabled, isEnabled, tabText);
        }

        /// <summary>
        /// Initializes this class
        /// </summary>
        /// <param name="currentElement">element</param>
        /// <returns>success</returns>
        public override bool Initialize(Element currentElement)
        {
            base.Initialize(currentElement, "Tab");
            var radTab = currentElement.As<RadTabHtmlControl>();
            isEnabled = radTab.Enabled;
            tabText = radTab.Text;
            return true;
        }

        #endregion Methods
    }
}
