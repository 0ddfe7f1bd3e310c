/*
 * Checks that a RadGrid column's unique name, read from its header cell, is or is not a given
 * value. Verify compares the live UniqueName with the expected name under the Is/IsNot setting. On
 * failure it throws a VerificationException that describes the expectation. ToCode emits the same
 * check through the base's IsOrIsNot generator, passing the failure message, the header cell type,
 * the property name, the expected value and the Is flag.
 */
namespace Telerik.Web.UI.Translators.RadGrid
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    [Serializable]
    [DataContract(Name = "ColumnUniqueNameVerificationDescriptor")]
    public class ColumnUniqueNameVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string name;

        public ColumnUniqueNameVerificationDescriptor(Element headerCell, string name) : base("RadGridColumn", headerCell)
        {
            this.name = name;
            base.TargetsCustomControlTypes.Add(base.ControlName, typeof(RadGridHeaderCellHtmlControl));
        }

        public ColumnUniqueNameVerificationDescriptor() { }

        [Category("Behavior")]
        [DataMember(Name = "UniqueName")]
        [DataDriven, Description("The column unique name.")]
        public string UniqueName
        {
            get { return name; }
            set
            {
                name = value;
                OnPropertyChanged("UniqueName");
            }
        }

        protected override string Description
        {
            // For example, IsNot with 'OrderID' reads: unique name is not 'OrderID'.
            get { return string.Format("unique name {0} '{1}'.", IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not", UniqueName); }
        }


        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] { new ColumnUniqueNameQuickTask() };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadGridHeaderCellHtmlControl column = this.ControlElement.As<RadGridHeaderCellHtmlControl>();
            string actualName = column.UniqueName;
            // && binds tighter than ||, so this reads as (Is and the names differ) or (IsNot and
            // the names match). String == is ordinal and case-sensitive.
            if (IsOrIsNot == SimpleBooleanLogic.Is && UniqueName != actualName || IsOrIsNot == SimpleBooleanLogic.IsNot && UniqueName == actualName)
            {
                string message = "RadGridColumn: unique name verification failed";
                // Under IsNot the expected text gets a 'not ' prefix, so a failure reports, for
                // example, 'not OrderID' against the actual 'OrderID'.
                string expectedText = (IsOrIsNot == SimpleBooleanLogic.Is) ? UniqueName : "not " + UniqueName;
                throw new VerificationException(targetBrowser, this, message, expectedText, actualName);
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            // Uses the same message text as Verify, so generated tests report the failure in the
            // same words.
            string verificationMessage = "RadGridColumn: unique name verification failed";
            ToCode(verificationMessage, typeof(RadGridHeaderCellHtmlControl), "UniqueName", UniqueName, (IsOrIsNot == SimpleBooleanLogic.Is));
        }
    }
}
