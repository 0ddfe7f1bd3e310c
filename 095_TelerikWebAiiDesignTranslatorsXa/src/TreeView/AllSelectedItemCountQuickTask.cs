/*
 * Offers a quick check of how many entries a tree view's AllSelectedNodeElements holds. The count
 * is captured in Initialize as the value and wrapped by GetTask in a tree view integer
 * verification on the same path.
 */
using Telerik.WebAii.Design.Translators.Xaml.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;
using ArtOfTest.Common.Design;
using ArtOfTest.Common;
using ArtOfTest.WebAii.Design.Translation.Silverlight;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    public class AllSelectedItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "all selected node count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TreeViewIntegerPropertyVerification(this.ControlElement, this.Value, "AllSelectedNodeElements.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            // Throws InvalidCastException for a target that is not a framework element.
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radTreeView = xamlElement.CastAs<IRadTreeView>();
            // A tree view with nothing selected gives 0 here, which becomes the captured value.
            var value = radTreeView.AllSelectedNodeElements.Count;
            this.Initialize("radtreeview", xamlElement, value);

            return true;
        }
    }
}
