/*
 * Verifies that a scheduler's inline edit form text is, or is not, exactly a given string. The
 * text is a serialized, data-driven property. Verify reads InlineFormText from the live scheduler
 * and throws when the Is or IsNot expectation fails, and ToCode emits the same check with the same
 * message and expectation.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.Design.Extensibility;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;
using ArtOfTest.WebAii.Design.Extensibility.Descriptors;

namespace Telerik.Web.UI.Translators.RadScheduler
{
    [Serializable]
    [DataContract(Name = "InlineEditFormTextVerificationDescriptor")]
    public class InlineEditFormTextVerificationDescriptor : IsOrIsNotVerificationDescriptor
    {
        private string inlineFormText;

        public InlineEditFormTextVerificationDescriptor(Element scheduler, string text)
            : base(scheduler)
        {
            this.inlineFormText = text;
            // Only this constructor registers the scheduler wrapper; the parameterless one adds no
            // target type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadSchedulerHtmlControl));
        }

        public InlineEditFormTextVerificationDescriptor()
            : base()
        { }


        [Category("Behavior")]
        [DataDriven()]
        [Description("Scheduler inline form text")]
        [DataMember]
        public string Text
        {
            get { return this.inlineFormText; }
            set
            {
                this.inlineFormText = value;
                this.OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get
            {
                // Example: IsNot with text Lunch gives: inline form text is not 'Lunch'.
                return String.Format("inline form text {0} '{1}'", (IsOrIsNot == SimpleBooleanLogic.Is) ? "is" : "is not", this.inlineFormText);
            }
        }

        public override IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new InlineFormTextQuickTask()
            };
        }

        public override void Verify(Browser targetBrowser)
        {
            RadSchedulerHtmlControl scheduler = this.ControlElement.As<RadSchedulerHtmlControl>();
            // Read when the step runs.
            string actual = scheduler.InlineFormText;

            // Uses ordinal, case-sensitive string equality, so "lunch" and "Lunch" differ.
            if((IsOrIsNot == SimpleBooleanLogic.Is && actual != Text) || 
                (IsOrIsNot == SimpleBooleanLogic.IsNot && actual == Text))
            {
                // Builds the reported expectation: for IsNot with text Lunch it is "not Lunch",
                // and the actual text is reported as read.
                string expected = (IsOrIsNot == SimpleBooleanLogic.Is) ? Text.ToString() : "not " + Text;

                throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this,
                     String.Format("Scheduler inline form text verification failed"),
                     expected, actual);
            }
        }

        public override void ToCode()
        {
            base.ToCode();
            String message = "Scheduler inline form text verification failed";
            // The final argument carries the expectation as a boolean, true for Is.
            ToCode(message, typeof(RadSchedulerHtmlControl), "InlineFormText", Text, IsOrIsNot == SimpleBooleanLogic.Is);
        }
    }
}
