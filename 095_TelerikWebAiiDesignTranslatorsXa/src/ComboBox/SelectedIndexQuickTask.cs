/*
 * Snapshots a combo box's SelectedIndex and builds a ComboBoxIntegerPropertyVerification that
 * expects that index. The index is recorded as read, so the later check expects exactly the
 * selection that existed when Initialize ran.
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Input.ComboBox;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    public class SelectedIndexQuickTask : RadControlPropertyQuickTask
    {
        protected override string PropertyDescription
        {
            get
            {
                #region Looks == parsed element
                return "selected index";
                #endregion
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return
                new ComboBoxIntegerPropertyVerification(this.ControlElement, this.Value, "SelectedIndex", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            // Boxed as an int when it is passed to the base Initialize, and GetTask forwards it
            // unchanged as Value.
            int value = element.CastAs<IRadComboBox>().SelectedIndex;

            this.Initialize("radcombobox", element, value);
            return true;
        }
    }
}
