using System;
using System.Runtime.Serialization;
using ComponentModel = System.ComponentModel;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Grid table is inserted verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "TableIsInInsertModeVerificationDescriptor")]
    public class TableIsInInsertModeVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Prepares a new object for verifying the grid table insert mode.
        /// </summary>
        /// <param name="gridTable">The grid table element.</param>
        /// <param name="insertModeValue">should the table be in insert mode or not.</param>
        public TableIsInInsertModeVerificationDescriptor(Element gridTable,  bool insertModeValue)
            : base("RadGridTable", gridTable)
        {
            // The expected insert mode is stored through IsOrIsNot: true means Is, false means
            // IsNot.
            this.IsOrIsNot = insertModeValue ? SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;

            TargetsCustomControlTypes.Add(ControlName, typeof(RadGridTableViewHtmlControl));
        }

        /// <summary>
        /// Constructs a new instance of TableIsInInsertModeVerificationDescriptor class.
        /// DO NOT invoke this constructor. It is ONLY used for serialization purposes.
        /// </summary>
        public TableIsInInsertModeVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets this verification description.
        /// </summary>
        protected override string Description
        {
            get
            {
                return string.Format("table {0} in insert mode.", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
            }
        }

        /// <summary>
        /// Gets an array of Types that represent the target controls saved quick tasks.
        /// </summary>
        /// <returns>An array of Quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new TableIsInInsertModeQuickTask()};
        }

        /// <summary>
        /// Verifies the grid table insert mode against the expected value.
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadGridTableViewHtmlControl gridTable = ControlElement.As<RadGridTableViewHtmlControl>();

            bool actual = gridTable.IsItemInserted;
            // IsNot means the table is expected not to be in insert mode. It does not reverse the
            // comparison the way it does in other descriptors.
            bool expected = this.IsOrIsNot == SimpleBooleanLogic.Is ? true : false;
            if(expected != actual)
            {
                string failureMessage = "RadGridTable: table insert mode verification failed";
                throw new VerificationException(targetBrowser, this, failureMessage, expected.ToString(), actual.ToString());
            }
        }

        /// <summary>
        /// Adds code representing this verification to the current Unit Test Method in the Unit Test Editor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string failureMessage = "RadGridTable: table insert mode verification failed";

            // The expected boolean passed to the generated test is derived from IsOrIsNot, just as
            // in Verify.
            ToCode(failureMessage, typeof(RadGridTableViewHtmlControl), "IsItemInserted", this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
