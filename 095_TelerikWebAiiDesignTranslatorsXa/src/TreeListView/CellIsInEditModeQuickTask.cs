/*
 * Offers a quick task that checks whether an editable tree list cell is in edit mode. Initialize
 * reads IsInEditMode and the cell text, then GetTask builds a CellIsOrIsNotVerification on
 * "IsInEditMode" with a quoted-text prefix and the phrase "in edit mode".
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeListView
{
    public class CellIsInEditModeQuickTask : RadControlIsOrIsNotQuickTask
    {
        private string text;
        protected override string DescriptionStart
        {
            get { return string.Format("'{0}'", text); }
        }

        protected override string PropertyDescription
        {
            get { return "in edit mode"; }
        }

        public override AutomationDescriptor GetTask()
        {
            return new CellIsOrIsNotVerification(ControlElement, Value, "IsInEditMode", DescriptionStart, PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
            var cell = element.CastAs<RadCell>();

            // A cell that can't be edited returns false before the base Initialize runs, so no
            // state is captured and the task is not set up for it.
            if (!cell.IsEditable)
            {
                return false;
            }

            bool value = cell.IsInEditMode;
            text = ((ArtOfTest.WebAii.Silverlight.FrameworkElement)cell).Text;

            Initialize("radcell", element, value);
            return true;
        }
    }
}
