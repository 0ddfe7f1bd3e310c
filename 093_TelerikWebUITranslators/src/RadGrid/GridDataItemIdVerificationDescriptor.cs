/*
 * Defines a verification that a RadGrid data item's ItemId is, or is not, an expected string;
 * IsOrIsNot from the base class picks the direction. Verify reads the live ItemId and has two
 * guards: Is with unequal values throws, and IsNot with equal values throws. ToCode emits the same
 * check, passing true when the mode is Is. GetQuickTasks links the descriptor to
 * GridDataItemIdQuickTask.
 */
namespace Telerik.Web.UI.Translators.RadGrid {
    using System;
    using System.CodeDom;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using ArtOfTest.WebAii.TestAttributes;
    using System.Runtime.Serialization;
    using System.ComponentModel;
    using Telerik.Web.UI.Translators.Common;
    
    
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="GridDataItemIdVerificationDescriptor")]
    public class GridDataItemIdVerificationDescriptor : IsOrIsNotVerificationDescriptor {
        
        /// <summary>
        /// Stores the expected id and maps ControlName to RadGridDataItemHtmlControl, so Verify can
        /// wrap ControlElement as that type.
        /// </summary>
        public GridDataItemIdVerificationDescriptor(Element gridItem, string id) : 
                base("RadGridDataItem", gridItem) {
            this.id = id;
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataItemHtmlControl));
        }
        
        /// <summary>
        /// Leaves id null and does not register a control type.
        /// </summary>
        public GridDataItemIdVerificationDescriptor() {
        }
        
        private string id;
        
        /// <summary>
        /// The item id.
        /// </summary>
        [System.ComponentModel.CategoryAttribute("Behavior")]
        [System.Runtime.Serialization.DataMemberAttribute(Name="ItemId")]
        [ArtOfTest.WebAii.Design.Extensibility.DataDrivenAttribute()]
        [System.ComponentModel.DescriptionAttribute("The item id.")]
        public string ItemId {
            get {
                return this.id;
            }
            set {
                this.id = value;
                this.OnPropertyChanged("ItemId");
            }
        }
        
        protected override string Description {
            get {
                // For example, IsNot with ItemId "5" gives "item id is not '5'.".
                return string.Format("item id {0} \'{1}\'.", (Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) ? "is" : "is not", this.ItemId);
            }
        }
        
        public override IQuickTask[] GetQuickTasks() {
            return new IQuickTask[] {
                    new GridDataItemIdQuickTask()};
        }
        
        public override void Verify(Browser targetBrowser) {
            RadGridDataItemHtmlControl targetControl = this.ControlElement.As<RadGridDataItemHtmlControl>();
            string remoteValue = targetControl.ItemId;
            // String != compares values ordinally and is case-sensitive, so "A1" and "a1" count as
            // different ids.
            if (((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) 
                        && (this.ItemId != remoteValue))) {
                string message = "RadGridDataItem: data item ID verification failed";
                // Inside this branch the mode is always Is, so expected is the plain ItemId.
                string expected = ((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) ? this.ItemId : "not " + this.ItemId);
                throw new VerificationException(targetBrowser, this, message, expected, remoteValue);
            }
            // Handles the opposite mode: an exact match is the failure.
            if (((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is != this.IsOrIsNot) 
                        && (this.ItemId == remoteValue))) {
                string message = "RadGridDataItem: data item ID verification failed";
                // Inside this branch the mode is never Is, so expected becomes, for example, "not
                // 5" for ItemId "5".
                string expected = ((Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is == this.IsOrIsNot) ? this.ItemId : "not " + this.ItemId);
                throw new VerificationException(targetBrowser, this, message, expected, remoteValue);
            }
        }
        
        public override void ToCode() {
            // The base output is emitted first, followed by the id-specific check.
            base.ToCode();
            string message = "RadGridDataItem: data item ID verification failed";
            // The last argument is true for Is and false for IsNot, which tells the generated code
            // which way to compare.
            this.ToCode(message, typeof(RadGridDataItemHtmlControl), "ItemId", this.ItemId, ((this.IsOrIsNot == Telerik.Web.UI.Translators.Common.SimpleBooleanLogic.Is)));
        }
    }
}
