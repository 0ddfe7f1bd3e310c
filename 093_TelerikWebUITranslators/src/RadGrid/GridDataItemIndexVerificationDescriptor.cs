/*
 * Checks whether a grid data item's index is or is not an expected number, from recording through
 * playback to generated code. The constructor takes the recorded item and index, and ItemIndex
 * keeps the index as a serialized, data-driven property. At run time Verify reads the live
 * ItemIndex from the grid data item control and throws a VerificationException when the is /
 * is-not rule fails. ToCode writes out the same comparison under the same failure name.
 */
using System;
using System.Xml.Serialization;
using System.ComponentModel;
using System.Runtime.Serialization;

using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

using ArtOfTest.WebAii.Controls.HtmlControls;
using Telerik.Web.UI.Translators.Common;


namespace Telerik.Web.UI.Translators.RadGrid
{
    #region GridDataItemIndexVerificationDescriptor
    /// <summary>
    /// Defines a verification descriptor which compares the data item index.
    /// </summary>
    [System.Serializable, DataContract(Name="GridDataItemIndexVerificationDescriptor")]
    public class GridDataItemIndexVerificationDescriptor 
               : IsOrIsNotVerificationDescriptor
    {   
        private int index;    

        #region Constructors

        public GridDataItemIndexVerificationDescriptor(Element gridItem, int index)
                    : base("RadGridDataItem", gridItem)
        {
            this.index = index;
            // Maps the control name given to the base constructor to the grid data item control
            // type.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadGridDataItemHtmlControl));
        }

        public GridDataItemIndexVerificationDescriptor()
                    : base()
        {
        }  
        #endregion

        #region Design-time Properties
        [DataMember(Name="ItemIndex")]
        [Description("The item index.")]
        [DataDriven, Category("Behavior")]
        public int ItemIndex
        {
            get { return index; }
            set 
            {
                index = value;
                // The change is reported under the property's own name, which is also its
                // DataMember name.
                OnPropertyChanged("ItemIndex");
            }
        }
        #endregion


        protected override String Description
        {
            get
            {
                return string.Format("item index {0} '{1}'.",
                                                    (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                                                    ItemIndex);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new GridDataItemIndexQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadGridDataItemHtmlControl gridItem = ControlElement.As<RadGridDataItemHtmlControl>();

            int actualValue = gridItem.ItemIndex;

            // Fails in two cases: Is with unequal values, or IsNot with equal ones. Example:
            // ItemIndex 3 and actual 3 pass under Is and throw under IsNot.
            if ((IsOrIsNot == SimpleBooleanLogic.Is && ItemIndex != actualValue) ||
                (IsOrIsNot == SimpleBooleanLogic.IsNot && ItemIndex == actualValue))
            {
                string verifName = "RadGridDataItem: data item index verification failed";
                // Under IsNot the expected text becomes "not 3", which reads against the actual
                // value in the failure message.
                string expectedContent = IsOrIsNot == SimpleBooleanLogic.Is ? ItemIndex.ToString() : "not " + ItemIndex;
                throw new VerificationException(targetBrowser, this,
                                                    verifName,
                                                    expectedContent,
                                                    actualValue.ToString());
            }
        }

        public override void ToCode()
        {
            // The base output is written first, then the comparison on the ItemIndex property with
            // the expected value and whether it must be equal.
            base.ToCode();

            string verifName = "RadGridDataItem: data item index verification failed";
            ToCode(verifName, typeof(RadGridDataItemHtmlControl),
                     "ItemIndex",
                     ItemIndex,
                      IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
    #endregion
}
