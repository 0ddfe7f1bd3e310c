/*
 * Offers an is/is-not check of whether keyboard navigation is enabled on a RadBook.
 * DescriptionStart "keyboard navigation" and PropertyDescription "enabled" supply the wording.
 * Initialize captures the current bool from the control. GetTask passes that value, with the path
 * "IsKeyboardNavigationEnabled", to a new BookIsOrIsNotVerification.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// Telerik RadBook IsKeyboardNavigationEnabled.
    /// </summary>
    public class IsKeyboardNavigationEnabledQuickTask : RadControlIsOrIsNotQuickTask
    {               
        #region Properties

        /// <summary>
        /// DescriptionStart.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                return "keyboard navigation";
            }
        }

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "enabled";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // The path must match the only case label in
            // BookIsOrIsNotVerification.GetValueByProperty.
            return new BookIsOrIsNotVerification(ControlElement, Value, "IsKeyboardNavigationEnabled",
                DescriptionStart, PropertyDescription);            
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {                        
            // Direct cast, so an element that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = (FrameworkElement)currentElement;

            // A book with navigation switched off yields false, which becomes the captured value.
            bool currentValue = element.CastAs<IRadBook>().IsKeyboardNavigationEnabled;
            base.Initialize("radbook", element, currentValue);

            // Always true, since the bool is available on every book.
            return true;
        }
    }
}
