/*
 * Offers a quick check of the RootSelectedNodeElements count of a tree view. Initialize reads it
 * from the live control and passes it to the base as the value that GetTask later puts in a tree
 * view integer verification.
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
    public class RootSelectedItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                return "root selected node count";
            }
        }

        public override AutomationDescriptor GetTask()
        {
            // The path string matches the property read in Initialize, so the verification targets
            // the same count that was captured.
            return new TreeViewIntegerPropertyVerification(this.ControlElement, this.Value, "RootSelectedNodeElements.Count", PropertyDescription);
        }

        public override bool Initialize(ITargetElement currentElement)
        {
            var xamlElement = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;

            var radTreeView = xamlElement.CastAs<IRadTreeView>();
            var value = radTreeView.RootSelectedNodeElements.Count;
            this.Initialize("radtreeview", xamlElement, value);

            return true;
        }
    }
}
