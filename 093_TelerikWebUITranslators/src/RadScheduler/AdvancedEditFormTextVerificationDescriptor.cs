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

namespace Telerik.Web.UI.Translators.RadScheduler
{
    /// <summary>
    /// The scheduler advanced edit form text verification.
    /// </summary>
    [Serializable]
    [DataContract(Name = "AdvancedEditFormTextVerificationDescriptor")]
    public class AdvancedEditFormTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        /// <summary>
        /// Holds the expected text of the advanced form.
        /// </summary>
        string advancedFormText;

        /// <summary>
        /// Prepares a new object for verifying the scheduler advanced edit form text with parameters passed in from the Quick Task menu.
        /// </summary>
        /// <param name="scheduler">The scheduler element.</param>
        /// <param name="text">The expected text of the advanced form.</param>
        public AdvancedEditFormTextVerificationDescriptor(Element scheduler, string text)
            :base("AdvancedForm", scheduler)
        {
            // Sets the expected text that Verify compares against and that ToCode writes into the
            // generated test.
            this.advancedFormText = text;
            // Maps the "AdvancedForm" control name to the scheduler control type so the generated
            // code and Verify can turn the element into a RadSchedulerHtmlControl.
            TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
        }

        /// <summary>
        /// Constructs a new instance of AdvancedEditFormTextVerificationDescriptor class.
        /// DO NOT invoke this constructor. It is ONLY used for serialization purposes.
        /// </summary>
        public AdvancedEditFormTextVerificationDescriptor()
        {
        }

        /// <summary>
        /// Gets or sets the expected advanced edit form text.
        /// </summary>
        [DataMember]
        [DataDriven]
        [ComponentModel.Description("Advanced form text")]
        [ComponentModel.Category("Behavior")]
        public string Text
        {
            get
            {
                return this.advancedFormText;
            }

            set
            {
                this.advancedFormText = value;
                OnPropertyChanged("Text");
            }
        }

        /// <summary>
        /// Gets this verification description.
        /// </summary>
        protected override string Description
        {
            get {
                return string.Format("verify text {0} '{1}'", 
                    (this.IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not",
                    this.Text);
            }
        }

        /// <summary>
        /// Gets an array of Types that represent the target controls saved quick tasks.
        /// </summary>
        /// <returns>An array of Quick tasks.</returns>
        public override IQuickTask[] GetQuickTasks()
        {
            // Lets a saved verification of this type be offered again as the advanced form text
            // quick task.
            return new IQuickTask[] { new AdvancedFormTextQuickTask()};
        }

        /// <summary>
        /// Verifies the scheduler advanced edit form text agains the expected value.
        /// </summary>
        /// <param name="targetBrowser">The target browser to verify against.</param>
        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerHtmlControl scheduler = ControlElement.As<RadSchedulerHtmlControl>();

            string actual = scheduler.AdvancedFormText;
            // With Is, a mismatch fails; with IsNot, a match fails. The comparison is ordinal and
            // case-sensitive, so "Meeting" and "meeting" count as different.
            if (this.IsOrIsNot == SimpleBooleanLogic.Is ? actual != this.Text : actual == this.Text)
            {
                // Builds the expected value for the report: "Meeting" under Is, or "not Meeting"
                // under IsNot. Under Is, a null Text throws a NullReferenceException here instead
                // of a VerificationException.
                string expected = (this.IsOrIsNot == SimpleBooleanLogic.Is) ?
                    this.Text.ToString() : "not " + this.Text;
                throw new VerificationException(targetBrowser, this, string.Format("Scheduler advanced form text verification failed"), expected, actual);
            }
        }

        /// <summary>
        /// Adds code representing this verification to the current Unit Test Method in the Unit Test Editor.
        /// </summary>
        public override void ToCode()
        {
            base.ToCode();

            string failureMessage = "Scheduler advanced form text verification failed";

            // The generated test reads the AdvancedFormText property and compares it with the same
            // expected text and the same Is or IsNot sense as Verify.
            ToCode(failureMessage, typeof(RadSchedulerHtmlControl), "AdvancedFormText", this.Text, this.IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
