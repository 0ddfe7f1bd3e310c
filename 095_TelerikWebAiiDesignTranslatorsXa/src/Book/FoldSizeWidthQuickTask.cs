/*
 * Offers a ready-made check of a RadBook's FoldSize.Width. Initialize reads the current width from
 * the selected element and passes it to the base task with the "radbook" tag. GetTask wraps the
 * base task's ControlElement and Value in a BookDoublePropertyVerification for "FoldSize.Width",
 * one of the two paths that verification reads.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// Telerik RadBook FoldSize.Width Property Quick Task
    /// </summary>
    public class FoldSizeWidthQuickTask : RadControlPropertyQuickTask
    {        
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "FoldSize.Width";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // The path string must match the case label in
            // BookDoublePropertyVerification.GetValueByProperty, or the check throws.
            return new BookDoublePropertyVerification(ControlElement, Value, "FoldSize.Width",
                PropertyDescription);            
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {                        
            // Direct cast, so an element that is not a FrameworkElement throws
            // InvalidCastException.
            FrameworkElement element = (FrameworkElement)currentElement;
            
            // A fold width of 80 becomes the value 80.0 handed to the base task.
            double currentValue = element.CastAs<IRadBook>().FoldSize.Width;                        
            base.Initialize("radbook", element, currentValue);

            // Always true, since every book has a FoldSize to read.
            return true;
        }
    }
}
