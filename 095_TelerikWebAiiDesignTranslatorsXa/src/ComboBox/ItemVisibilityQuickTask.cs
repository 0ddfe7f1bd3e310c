/*
 * Snapshots a combo box item's ComputedVisibility and its Text, and builds an
 * ItemVisibilityPropertyVerification that expects that visibility. The text only labels the check;
 * for example, item "Apple" gives "'Apple' visibility".
 */
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Design.Translators.Xaml.Input.ComboBox;

namespace Telerik.WebAii.Design.Translators.Xaml.ComboBox
{
    public class ItemVisibilityQuickTask : RadControlPropertyQuickTask
    {
        /// <summary>
        /// Null until Initialize runs, and string.Format renders null as empty, which gives "''
        /// visibility".
        /// </summary>
        private string itemText;

        protected override string PropertyDescription
        {
            get
            {
                return string.Format("'{0}' visibility",this.itemText);
            }
        }

        public override AutomationDescriptor GetTask()
        {
            return
                new ItemVisibilityPropertyVerification(this.ControlElement, this.Value, "ComputedVisibility", this.PropertyDescription);
        }

        public override bool Initialize(ArtOfTest.Common.ITargetElement currentElement)
        {
            var element = (FrameworkElement)currentElement;
            var item = element.CastAs<IRadComboBoxItem>();
            this.itemText = item.Text;
            Visibility value = item.ComputedVisibility;

            this.Initialize("radcomboboxitem", element, value);
            return true;
        }
    }
}
