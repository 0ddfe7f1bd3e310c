/*
 * Verifies whether the scheduler's modal dialog is showing. The constructor turns the expected
 * boolean into IsOrIsNot and stores the dialog title. Verify reads IsVisibleModalDialog from the
 * live control and compares it with the expectation, and ToCode emits the same comparison as
 * generated code. The title only chooses the Description text.
 */
using System;
using System.Runtime.Serialization;
using System.ComponentModel;

using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.Exceptions;
using ArtOfTest.WebAii.Core;

using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// Descriptor class for Scheduler modal dialog verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "SchedulerModalDialogVisibleVerificationDescriptor")]
    public class SchedulerModalDialogVisibleVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Used by Description and the DialogTitle property, but not by Verify or ToCode.
        /// </summary>
        string dialogTitle;

        /// <summary>
        /// Creates a new instance of the SchedulerModalDialogVisibleVerificationDescriptor class.
        /// </summary>
        public SchedulerModalDialogVisibleVerificationDescriptor(Element scheduler, bool value, string title)
            : base(scheduler)
        {
            // True maps to Is and false to IsNot. Verify and ToCode both turn this back into a
            // boolean.
            this.IsOrIsNot = value ? Common.SimpleBooleanLogic.Is : SimpleBooleanLogic.IsNot;
            this.dialogTitle = title;

            // Registers RadSchedulerHtmlControl under ControlName, the same control type that
            // Verify wraps and ToCode names.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// Creates a new instance of the SchedulerModalDialogVisibleVerificationDescriptor class.
        /// </summary>
        public SchedulerModalDialogVisibleVerificationDescriptor()
        {
        }
        
        [DataMember]
        [DataDriven]
		[Category("Behavior")]
		[Description("Dialog title")]
        public string DialogTitle
        {
            get
            {
                return this.dialogTitle;
            }

            set
            {
                this.dialogTitle = value;
                this.OnPropertyChanged("DialogTitle");
            }
        }

        protected override string Description
        {
            get
            {
                // The edit test runs first, so a title that holds both "Edit" and "Delete" reads
                // as edit. The Contains tests are case-sensitive but the suffix test is not:
                // "Confirm delete" lacks "Dele" yet ends with "delete", so it reads as delete.
                if (this.dialogTitle.Contains("Edit"))
                {
                    return string.Format("modal dialog for edit {0} visible", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }
                else if (this.dialogTitle.Contains("Dele") || this.dialogTitle.EndsWith("delete", StringComparison.OrdinalIgnoreCase))
                {
                    return string.Format("modal dialog for delete {0} visible", this.IsOrIsNot == SimpleBooleanLogic.Is ? "is" : "is not");
                }

                // A title matching neither test changes only this text; Verify is unaffected.
                return "Not implemented type of dialog";
            }
        }

        /// <summary>
        /// Get the currently available quick tasks for this descriptor.
        /// </summary>
        /// <returns></returns>
        public override IQuickTask[] GetQuickTasks()
        {
           // Offers the modal-dialog quick task as the only quick task for this descriptor.
           return new IQuickTask[] { new ModalDialogVisibleQuickTask() };
        }

        /// <summary>
        /// Verify that the ScheduelerModal Dialog is visible
        /// </summary>
        /// <param name="targetBrowser"></param>
        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerHtmlControl control = this.ControlElement.As<RadSchedulerHtmlControl>();

            bool actual = control.IsVisibleModalDialog;
            // The expectation comes from IsOrIsNot: Is requires the dialog to be visible, and
            // IsNot requires it to be hidden.
            bool expected = this.IsOrIsNot == Common.SimpleBooleanLogic.Is;
            if (actual != expected)
            {
                // Both values are reported as boolean strings, for example expected "True" and
                // actual "False".
                throw new VerificationException(targetBrowser,
                       this,
                       string.Format("Scheduler modal dialog verification failed"),
                       expected.ToString(),
                       actual.ToString());
            }
        }

        /// <summary>
        /// Generate code for this descriptor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string message = "Scheduler modal dialog verification failed";

            // Passes the failure message, the control type, the property name and the expected
            // flag to the base generator, matching the check in Verify.
            this.ToCode(message, typeof(RadSchedulerHtmlControl), "IsVisibleModalDialog", this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
