/*
 * Offers a ready-made check of a RadBook's FoldSize.Height. Initialize reads the current height
 * from the selected element and hands it to the base task with the "radbook" tag. GetTask later
 * wraps the base task's ControlElement and Value in a BookDoublePropertyVerification for
 * "FoldSize.Height", a path that verification's GetValueByProperty handles.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// Telerik RadBook FoldSize.Height Property Quick Task
    /// </summary>
    public class FoldSizeHeightQuickTask : RadControlPropertyQuickTask
    {        
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "FoldSize.Height";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // The path string must match the case label in
            // BookDoublePropertyVerification.GetValueByProperty, or the check throws.
            return new BookDoublePropertyVerification(ControlElement, Value, "FoldSize.Height",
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
            
            // A fold height of 120.5 becomes the value 120.5 handed to the base task.
            double currentValue = element.CastAs<IRadBook>().FoldSize.Height;
            base.Initialize("radbook", element, currentValue);

            // Always true: unlike the page index tasks, this one is available for every book.
            return true;
        }
    }
}
