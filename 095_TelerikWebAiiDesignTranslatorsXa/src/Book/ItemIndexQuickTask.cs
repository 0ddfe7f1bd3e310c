/*
 * Offers a check of a single RadBookItem's Index. Initialize casts the selected element to
 * IRadBookItem and hands its index to the base task with the "radbookitem" tag. GetTask builds a
 * BookItemIntegerPropertyVerification with the path "Index", the only path that verification
 * handles.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// RadBookItem Index Property Quick Task
    /// </summary>
    public class ItemIndexQuickTask : RadControlPropertyQuickTask
    {        
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "index";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // "Index" must match the single case label in
            // BookItemIntegerPropertyVerification.GetValueByProperty.
            return new BookItemIntegerPropertyVerification(ControlElement, Value,
                "Index", PropertyDescription);            
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {            
            FrameworkElement element = (FrameworkElement)currentElement;

            // Reads the item's own index, e.g. 2 for the third item if indexes start at zero.
            int currentValue = element.CastAs<IRadBookItem>().Index;
            // Calls the inherited three-argument overload with the item tag, not the book tag used
            // by the other Book tasks.
            Initialize("radbookitem", element, currentValue);

            // Always true for any element that casts to a book item.
            return true;
        }
    }
}
