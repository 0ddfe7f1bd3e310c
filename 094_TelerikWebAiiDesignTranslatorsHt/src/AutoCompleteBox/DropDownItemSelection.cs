/*
 * Selects an item in a RadAutoCompleteBox drop-down by its index. The index is recorded when the
 * step is created and shown read-only in the property grid. Execute calls SelectItem on the
 * drop-down with that index. ToCode emits the same SelectItem call, passing the index as bound
 * data code.
 */
using System;
using System.ComponentModel;
using System.Runtime.Serialization;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.WebAii.Controls.Html;
using Telerik.WebAii.Design.Translators.Html.Common;

namespace Telerik.WebAii.Design.Translators.Html.AutoCompleteBox
{
    [DataContract(Name = "DropDownItemSelection", Namespace = "http://schemas.datacontract.org/2004/07/Telerik.Web.UI.Translators.RadComboBox")]
    [Serializable]
    public class DropDownItemSelection : RadControlAction
    {
        private int index;

         
        /// <summary>
        /// Passes a fixed name with the item element to the base, then registers
        /// RadAutoCompleteBoxDropDown under ControlName, so the element is treated as the drop-down
        /// type.
        /// </summary>
        public DropDownItemSelection(Element item, int index): base("RadAutoCompleteBoxDropDownItem", item)
        {
            this.index = index;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadAutoCompleteBoxDropDown));
        }

        public DropDownItemSelection()
        {
        }

        [Category("Behavior")]
        [Description("The index of the item to select.")]
        [ReadOnly(true)]
        [DataMember(Name = "ItemIndex")]
        public int ItemIndex
        {
            get { return index; }
            set
            {
                index = value;
                OnPropertyChanged("ItemIndex");
            }
        }

        protected override string Description
        {
            get { return string.Format("selecting item '{0}'", ItemIndex); }
        }

        public override void Execute(ArtOfTest.WebAii.Core.Browser browser)
        {
            RadAutoCompleteBoxDropDown box = ControlElement.As<RadAutoCompleteBoxDropDown>();
            // Execute uses ItemIndex as stored, while ToCode goes through BindDataCode for the
            // same property.
            box.SelectItem(ItemIndex);
        }

        public override void ToCode()
        {
            base.ToCode();
            this.InvokeMethod(ControlName, typeof(RadAutoCompleteBoxDropDown), true, "SelectItem", this.BindDataCode("ItemIndex"));
        }
    }
}
