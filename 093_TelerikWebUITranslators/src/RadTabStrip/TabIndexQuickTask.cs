using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    public class TabIndexQuickTask : RadControlQuickTask
    {
        #region Fields (2)

        string tabText;

        int tabIndex;

        #endregion Fields

        #region Methods (2)

        // Public Methods (2) 

        public override AutomationDescriptor GetTask()
        {
            return new TabIndexVerificationDescriptor(ControlElement, tabIndex, tabText);
        }

        /// <summary>
        /// Initializes the quick task with the index and the text of the tab.
        /// </summary>
        /// <param name="currentElement">The current RadControl's HTML element.</param>
        public override bool Initialize(Element currentElement)
        {
            // Uses "Tab" as the prefix instead of the namespace name, so the menu shows e.g. "Tab:
            // 'Home' index is '0'". currentElement must be a tab, not the strip.
            base.Initialize(currentElement, "Tab");
            RadTabHtmlControl tab = currentElement.As<RadTabHtmlControl>();
            // The index and text are captured now and become the expected values of the
            // verification.
            tabIndex = tab.Index;
            tabText = tab.Text;
            return true;
        }

        #endregion Methods

        #region Properties (1)

        /// <summary>
        /// Gets the Quick Task display text.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("'{0}' index is '{1}'", tabText, tabIndex);
            }
        }

        #endregion Properties 
    }
}
