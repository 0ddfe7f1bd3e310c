/*
 * Records an autocomplete box's current SearchText and turns it into an
 * AutoCompleteBoxStringPropertyVerification that expects that text. Initialize must run first,
 * because GetTask uses the element and value it stores.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.AutoCompleteBox
{
    #region SearchTextQuickTask
    public class SearchTextQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                #region Looks == parsed element
                return "searched text";
                #endregion
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "SearchText" must match the case in
            // AutoCompleteBoxStringPropertyVerification.GetValueByProperty, or the later read
            // throws.
            return new AutoCompleteBoxStringPropertyVerification(this.ControlElement, this.Value, "SearchText",
                                                              this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            // The value is read once, at Initialize; a later change to the search text does not
            // alter the expected value.
            string value = element.CastAs<IRadAutoCompleteBox>().SearchText;

            this.Initialize("radautocompletebox", element, value);
            return true;
        }
    }
    #endregion // SearchTextQuickTask
}
