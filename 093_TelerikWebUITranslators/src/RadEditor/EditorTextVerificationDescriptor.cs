/*
 * Checks a RadEditor's text against an expected string, using the comparison mode inherited from
 * the shared string-comparison base. Verify reads the live text and hands the matching to
 * BaseControlAssert.StringCompare with CompareType. ToCode passes the Text property name to the
 * base, which emits the matching assert or wait call. The descriptor also registers
 * EditorTextRuleEditor for manual setup and exposes its own quick task.
 */
namespace Telerik.Web.UI.Translators.RadEditor
{
    using System;
    using System.ComponentModel;
    using System.Runtime.Serialization;
    using ArtOfTest.WebAii.Controls;
    using ArtOfTest.WebAii.Controls.HtmlControls;
    using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
    using ArtOfTest.WebAii.Core;
    using ArtOfTest.WebAii.Design.Exceptions;
    using ArtOfTest.WebAii.Design.Extensibility;
    using ArtOfTest.WebAii.Design.Extensibility.Descriptors;
    using ArtOfTest.WebAii.ObjectModel;
    using Telerik.Web.UI.Translators.Common;

    [Serializable]
    [DataContract(Name = "EditorTextVerificationDescriptor")]
    [RuleEditor("Editor Text", typeof(EditorTextRuleEditor))]
    public class EditorTextVerificationDescriptor : StringComparisonVerificationDescriptor
    {
        private string text;

        public EditorTextVerificationDescriptor()
        {
            // The parameterless constructor registers the control type as well, so a step created
            // empty and filled in later maps its control name the same way.
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl));
        }

        public EditorTextVerificationDescriptor(Element radEditor, string expected, StringCompareType compareType)
            : base("RadEditor", radEditor)
        {
            this.text = expected;
            // Assigned through the property, which also raises its change notification.
            this.CompareType = compareType;
            base.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl));
        }

        [Category("Behavior")]
        [DataMember(Name = "Text")]
        [DataDriven, Description("The RadEditor text.")]
        public string Text
        {
            get { return text; }
            set
            {
                text = value;
                OnPropertyChanged("Text");
            }
        }

        protected override string Description
        {
            get { return string.Format("text '{0}' '{1}'.", CompareType.ToString(), text); }
        }

        public override void Verify(Browser targetBrowser)
        {
            RadEditorHtmlControl radEditor = this.ControlElement.As<RadEditorHtmlControl>();
            string actualText = radEditor.Text;
            string expectedText = Text;
            // A false result means the actual text does not satisfy CompareType against the
            // expected text. The exception carries both strings for the report.
            if (!BaseControlAssert<RadEditorHtmlControl>.StringCompare(actualText, expectedText, CompareType))
            {
                throw new VerificationException(targetBrowser,
                        this,
                        string.Format("Verification Failed"),
                        expectedText.ToString(),
                        actualText.ToString());
            }
        }

        public override void ToCode()
        {
            // Passes only the property name; the base binds the expected value by that name and
            // chooses assert or wait code from the step type.
            ToCode(typeof(RadEditorHtmlControl), "Text");
        }

        public override IQuickTask[] GetQuickTasks()
        {
            // Returns a new quick task on each call, and that task stays empty until its
            // Initialize runs.
            return new IQuickTask[] { new EditorTextQuickTask() };
        }
    }
}
