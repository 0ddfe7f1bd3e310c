/*
 * Quick task that captures a RadTabStrip's total tab count when it is offered and, if chosen,
 * produces a verification expecting that count for all tabs.
 */
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;

namespace Telerik.Web.UI.Translators.RadTabStrip
{
    public class AllTabsCountQuickTask : RadControlQuickTask
    {
        #region Fields (1)

        int count;

        #endregion Fields

        #region Methods (2)

        // Public Methods (2) 

        /// <summary>
        /// Initializes the state of the control.
        /// </summary>
        public override bool Initialize(Element currentElement)
        {
            // The one-argument overload sets the prefix to the namespace segment "RadTabStrip".
            base.Initialize(currentElement);
            RadTabStripHtmlControl tabStrip = currentElement.As<RadTabStripHtmlControl>();
            // AllTabs runs the client-side get_allTabs() call before it collects the tab controls.
            count = tabStrip.AllTabs.Count;

            // Always applicable, even when the count is zero.
            return true;
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabsCountVerificationDescriptor(ControlElement, count, TabsType.All);
        }

        #endregion Methods

        #region Properties (1)

        /// <summary>
        /// Gets the quick task display text.
        /// </summary>
        protected override string DisplayMessage
        {
            get
            {
                return string.Format("all tabs count is '{0}'", count);
            }
        }

        #endregion Properties 
    }
}
