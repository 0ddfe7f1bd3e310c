/*
 * Records an autocomplete box's ItemsCount and builds an
 * AutoCompleteBoxIntegerPropertyVerification that expects that count. Initialize must run before
 * GetTask, which reuses the stored element and value.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox;
using Telerik.WebAii.Design.Translators.Xaml.Common;


namespace Telerik.WebAii.Design.Translators.Xaml.Input.AutoCompleteBox
{
    public class ItemsCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                #region Looks same as parsed element
                return "items count";
                #endregion
            }
        }
        public override AutomationDescriptor GetTask()
        {
            // The expected count is the one read at Initialize; for example, a box holding 5 items
            // makes the later check expect 5.
            return
                new AutoCompleteBoxIntegerPropertyVerification(this.ControlElement, this.Value, "ItemsCount", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            int value = element.CastAs<IRadAutoCompleteBox>().ItemsCount;

            this.Initialize("radautocompletebox", element, value);
            return true;
        }
    }
}
