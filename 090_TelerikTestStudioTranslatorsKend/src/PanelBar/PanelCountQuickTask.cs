/*
 * Counts the panels in a Kendo panel bar and offers that count as a message and as a panel-count
 * verification step. Initialize treats the element as a KendoPanelBar rather than a single panel
 * and stores the count, which DisplayMessage and GetTask then reuse.
 */
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Execution;

namespace Telerik.TestStudio.Translators.KendoUI.PanelBar
{
    public class PanelCountQuickTask : Telerik.TestStudio.Translators.KendoUI.Common.KendoUIQuickTask
    {
        int count;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("Panel count is {0}", count);
            }
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            Telerik.TestingFramework.Controls.KendoUI.KendoPanelBar kendoPanelBar =
                this.ControlElement.As<Telerik.TestingFramework.Controls.KendoUI.KendoPanelBar>();

            // Every entry in AllPanels is counted. For example, a bar with 3 panels produces
            // "Panel count is 3" and a verification built around 3.
            count = kendoPanelBar.AllPanels.Count;

            return true;
        }

        public override ArtOfTest.Common.Design.Extensibility.Descriptors.AutomationDescriptor GetTask()
        {
            // The count captured at Initialize is the number the new descriptor starts with.
            return new KendoUIPanelCountVerificationDescriptor(ControlElement, count);
        }
    }
}
