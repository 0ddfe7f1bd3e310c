/*
 * Quick task for a RadTreeView that, when Initialize runs, captures how many root nodes the tree
 * has through IRadTreeView.RootNodeElements.Count and passes it to the base Initialize with the
 * "radtreeview" tag. GetTask then builds an integer property verification over the same
 * "RootNodeElements.Count" member path. A tree with no root nodes yields 0.
 */
namespace Telerik.WebAii.Design.Translators.Xaml.TreeView
{
    using Telerik.WebAii.Controls.Xaml;
    using Telerik.WebAii.Design.Translators.Xaml.Common;

    using ArtOfTest.WebAii.Silverlight;
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.Common.Design.Extensibility.Descriptors;


    public class RootItemCountQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get { return "root node count"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new TreeViewIntegerPropertyVerification(ControlElement, Value, "RootNodeElements.Count", PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            FrameworkElement element = (FrameworkElement)currentElement;
            int val = element.CastAs<IRadTreeView>().RootNodeElements.Count;
            Initialize("radtreeview", element, val);
            return true;
        }
    }
}
