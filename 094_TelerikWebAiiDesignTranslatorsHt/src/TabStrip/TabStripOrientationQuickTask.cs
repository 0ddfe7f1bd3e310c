/*
 * Reads a tab strip's orientation and offers an orientation verification for it. Initialize stores
 * the value that DisplayMessage and GetTask use, so it must run first, and because it returns true
 * the task is offered for every strip.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;

    public class TabStripOrientationQuickTask : RadControlIsOrIsNotQuickTask
    {
        private TabStripOrientationType type;

        protected override string DisplayMessage
        {
            get { return string.Format("orientation is '{0}'.", type); }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TabStripOrientationVerificationDescriptor(ControlElement, type);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadTabStrip ts = ControlElement.As<RadTabStrip>();
            // The captured orientation becomes the descriptor's expected value.
            type = ts.OrientationType;
            return true;
        }
    }
}
