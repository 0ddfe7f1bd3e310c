/*
 * Records the selection of one combo box item. The constructor fixes the control name to
 * "RadComboBoxItem" and maps it to RadComboBoxItemHtmlControl. Execute converts the recorded
 * element and calls Select on it. ToCode emits the base lookup code followed by a Select call. The
 * item text is kept only for display and editing.
 */
using ArtOfTest.WebAii.Core;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;
using System.Runtime.Serialization;
using System.ComponentModel;
using System.Drawing.Design;
using ArtOfTest.WebAii.ObjectModel;
using System;

namespace Telerik.Web.UI.Translators.RadComboBox
{
    [Serializable]
    [DataContract(Name="ComboBoxItemSelection")]
    public class ComboBoxItemSelection : RadControlAction
    {
        /// <summary>
        /// Feeds Description and the ItemText property. Execute and ToCode reach the item through
        /// the recorded element, not through this text.
        /// </summary>
        private string itemText;

        //Should always have a parameter less constructor for serialization/deserialization
        public ComboBoxItemSelection() { }

        public ComboBoxItemSelection(Element item, string itemText)
            : base("RadComboBoxItem", item)
        {
            this.itemText = itemText;
            this.TargetsCustomControlTypes.Add(this.ControlName, typeof(RadComboBoxItemHtmlControl));
        }

        /// <summary>
        /// ReadOnly(true) shows the text in the property grid but prevents editing it there.
        /// </summary>
        [Category("Behavior")]
        [DataMember(Name = "ItemText")]
        [DataDriven]
        [Description("The item text of the item to select.")]
        [ReadOnly(true)]
        public string ItemText
        {
            get { return itemText; }
            set { itemText = value; OnPropertyChanged("ItemText"); }
        }

        protected override string Description
        {
            get
            {
                return string.Format("selecting item '{0}'",itemText);
            }
        }


        public override void Execute(Browser browser)
        {
            RadComboBoxItemHtmlControl item = ControlElement.As<RadComboBoxItemHtmlControl>();
            item.Select();
        }

        public override void ToCode()
        {
            //Add common verfication check and element retrieval code
            base.ToCode();
            InvokeMethod(this.ControlName, typeof(RadComboBoxItemHtmlControl), true, "Select");
        }

    }
}
