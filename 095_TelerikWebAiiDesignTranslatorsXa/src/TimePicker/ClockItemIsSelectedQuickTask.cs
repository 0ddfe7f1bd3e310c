/*
 * Offers a quick task that turns a clock item into a "selected / not selected" verification.
 * Initialize reads the live item's IsSelected state and text, and passes the state to the base
 * initializer. GetTask then builds a ClockItemIsOrIsNotVerification from the stored element, the
 * value and the quoted text. Initialize must run before GetTask or DescriptionStart.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using System.Windows;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml;
using FrameworkElement = ArtOfTest.WebAii.Silverlight.FrameworkElement;

namespace Telerik.WebAii.Design.Translators.Xaml.TimePicker
{
    /// <summary>
    /// Brings up the 'IsOrIsNotVerification' user component with the 'is selected' point pre-filled
    /// </summary>
    public class ClockItemIsSelectedQuickTask : RadControlIsOrIsNotQuickTask
    {
        /// <summary>
        /// Set only in Initialize; while it is null, DescriptionStart formats to two bare quotes.
        /// </summary>
        private string itemText;
        /// <summary>
        /// Gets the Description start.
        /// </summary>
        protected override string DescriptionStart
        {
            get
            {
                // For example, item text 10:00 gives '10:00'.
                return string.Format("'{0}'",itemText);
            }
        }

        /// <summary>
        /// Gets the Property Description.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "selected";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // "IsSelected" must match the case handled in
            // ClockItemIsOrIsNotVerification.GetValueByProperty, or verification throws
            // InvalidOperationException.
            return new ClockItemIsOrIsNotVerification(this.ControlElement, Value,
                "IsSelected", this.DescriptionStart,this.PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            IRadClockItem clockitem = ((IFrameworkElement)element).CastAs<IRadClockItem>();

            bool isClockItemIsSelected = (clockitem).IsSelected;
            this.itemText = ((IFrameworkElement)clockitem).Text;

            // The item's current selection state becomes the expected value.
            Initialize("radclockitem", (FrameworkElement)currentElement, isClockItemIsSelected);

            return true;
        }
    }
}
