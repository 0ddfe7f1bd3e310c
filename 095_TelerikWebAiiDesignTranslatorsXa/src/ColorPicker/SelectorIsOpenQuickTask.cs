using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.ColorPicker
{
    /// <summary>
    /// Quick task for IsPopupOpen propertyy.
    /// </summary>
    public class SelectorIsOpenQuickTask : RadControlIsOrIsNotQuickTask
    {
        #region Properties

        /// <summary>
        /// The description start.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                // Together with PropertyDescription this builds the wording "selector popup ...
                // open".
                return "selector popup";
            }
        }

        /// <summary>
        /// The description.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "open";
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns an instance of the task.
        /// </summary>
        ///<returns>Returns an instance of the task. </returns>
        public override AutomationDescriptor GetTask()
        {
            // Creates a verification that expects the popup state captured in Value by Initialize.
            return new SelectorIsOpenVerification(this.ControlElement, Value, "IsPopupOpen");
        }

        /// <summary>
        /// Populate the value of the QuickTask.
        /// </summary>
        ///<param name="currentElement">The element which is being inspected.</param>
        public override bool Initialize(ITargetElement currentElement)
        {
            // The direct cast throws if the inspected element is not a FrameworkElement.
            var xamlElement = (FrameworkElement)currentElement;
            // Captures the current popup state as the value the generated check expects.
            var check = xamlElement.CastAs<IRadColorPicker>().IsPopupOpen;

            this.Initialize("radcolorpicker", xamlElement, check);
            // Always reports that the task is available for this element.
            return true;
        }
        #endregion
    }
}
