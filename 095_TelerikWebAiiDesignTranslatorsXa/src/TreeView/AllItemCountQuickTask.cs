/*
 * Offers a quick check of how many node elements a tree view reports in AllNodeElements.
 * Initialize reads that count from the live control as the value, and GetTask wraps it in a tree
 * view integer verification on AllNodeElements.Count.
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
    public class AllItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "all node count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TreeViewIntegerPropertyVerification(this.ControlElement, this.Value, "AllNodeElements.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            // Cast to the IRadTreeView interface; a non-framework-element target throws at the
            // cast above, and the method otherwise returns true.
            var radTreeView = xamlElement.CastAs<IRadTreeView>();
            var value = radTreeView.AllNodeElements.Count;
            this.Initialize("radtreeview", xamlElement, value);

            return true;
        }
    }
}
