/*
 * Offers a check of how many items a RadBook holds. Initialize counts BookItemElements on the
 * selected element and hands the count to the base task. GetTask builds a
 * BookIntegerPropertyVerification with the path "BookItemElements.Count", which that verification
 * also maps from its default description "item count".
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Book
{
    /// <summary>
    /// RadBook embedded item collection count quick task.
    /// </summary>
    public class ItemCountQuickTask : RadControlPropertyQuickTask
    {        
        #region Properties

        /// <summary>
        /// PropertyDescription.
        /// </summary>
        protected override string PropertyDescription
        {
            get
            {
                return "item count";
            }
        }

        #endregion

        // Methods
        public override AutomationDescriptor GetTask()
        {
            // The path must match the case label in
            // BookIntegerPropertyVerification.GetValueByProperty.
            return new BookIntegerPropertyVerification(ControlElement, Value, "BookItemElements.Count", PropertyDescription);
        }

        /// <summary>
        /// Initialize.
        /// </summary>
        /// <param name="currentElement"></param>
        /// <returns></returns>
        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {           
            FrameworkElement element = (FrameworkElement)currentElement;
                        
            // A book with six items yields 6.
            int currentValue = element.CastAs<IRadBook>().BookItemElements.Count;
            // Resolves to the inherited three-argument Initialize, not a recursive call to this
            // one-argument override.
            Initialize("radbook", element, currentValue);

            // Always true; an empty book still yields a count of 0.
            return true;
        }
    }
}
