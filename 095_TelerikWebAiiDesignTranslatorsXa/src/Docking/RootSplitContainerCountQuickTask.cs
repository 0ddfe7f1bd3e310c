/*
 * Quick task that captures how many split containers a docking control holds and turns that count
 * into a verification. Initialize reads SplitContainers.Count from the element and stores it under
 * the "raddocking" tag. GetTask later builds a DockingIntegerPropertyVerification that checks the
 * same property path against the stored Value.
 */
using ArtOfTest.Common; using ArtOfTest.WebAii.Design; using ArtOfTest.Common.Design;  using ArtOfTest.WebAii.ObjectModel;  using ArtOfTest.Common.Design.Extensibility.Descriptors; using ArtOfTest.WebAii.Controls.Xaml; using ArtOfTest.WebAii.Silverlight; using ArtOfTest.WebAii.Silverlight.UI; using Telerik.WebAii.Controls.Xaml; using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility;

namespace Telerik.WebAii.Design.Translators.Xaml.Docking
{
    public class RootSplitContainerCountQuickTask : RadControlPropertyQuickTask
    {
        #region Properties

        protected override string PropertyDescription
        {
            get
            {
                return "root split container count";
            }
        }

        #endregion

        #region Methods

        public override AutomationDescriptor GetTask()
        {
            // The path "SplitContainers.Count" must name the property that Initialize read, or the
            // check would compare a different value.
            return new DockingIntegerPropertyVerification(this.ControlElement, Value, "SplitContainers.Count", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            // If the target is not a FrameworkElement, this cast throws InvalidCastException.
            FrameworkElement element = (FrameworkElement)currentElement;
            int value = element.CastAs<IRadDocking>().SplitContainers.Count;

            this.Initialize("raddocking", element, value);
            return true;
        }

        #endregion
    }
}
