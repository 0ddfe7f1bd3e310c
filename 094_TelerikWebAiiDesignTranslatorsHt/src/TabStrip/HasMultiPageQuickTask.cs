/*
 * Two quick tasks read a tab strip's link to a multi-page. One records whether a multi-page is
 * associated, and the other records the multi-page's selected index. Each reads the live control
 * in Initialize and keeps the value in a field that DisplayMessage and GetTask use afterwards, so
 * Initialize has to come first.
 */
namespace Telerik.WebAii.Design.Translators.Html.TabStrip
{
    using Common;
    using ArtOfTest.Common;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;
    using Telerik.WebAii.Controls.Html;
    using ArtOfTest.WebAii.ObjectModel;

    public class HasMultiPageQuickTask : RadControlIsOrIsNotQuickTask
    {
        private bool isEnabled;

        protected override string DisplayMessage
        {
            get
            {
                // When isEnabled is false the message reads "MultiPage is not associated ". When
                // it is true, the empty string gives "MultiPage is associated ".
                return string.Format("MultiPage is {0}associated ",
                    isEnabled ? string.Empty : "not ");
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new HasMultiPageVerificationDescriptor(ControlElement, isEnabled);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadTabStrip ts = ControlElement.As<RadTabStrip>();
            // The flag is named isEnabled, but it holds HasMultiPage. The same value later becomes
            // the expected value of the verification descriptor.
            this.isEnabled = ts.HasMultiPage;

            return true;
        }
    }

    public class RadMultiPageSelectedIndexQuickTask : RadControlQuickTask
    {
        private int index;

        protected override string DisplayMessage
        {
            get
            {
                return string.Format("MultiPage selected index is '{0}'.", index);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new RadMultiPageSelectedIndexVerificationDescriptor(ControlElement, index);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            base.Initialize(currentElement);

            RadTabStrip ts = ControlElement.As<RadTabStrip>();
            // The index is read here even when no multi-page is associated. The return value below
            // decides whether the task is offered.
            index = ts.MultiPageSelectedIndex;

            // Returning HasMultiPage means the index task is offered only for strips that have an
            // associated multi-page.
            return ts.HasMultiPage;
        }
    }
}
