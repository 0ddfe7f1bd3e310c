/*
 * Checks the HTML of the current selection in a rich text editor against an expected string, using
 * a chosen comparison type. The expected value and comparison are stored as serializable,
 * data-driven settings, and the RuleEditor attribute links the descriptor to
 * EditorSelectionHtmlRuleEditor for editing. Verify reads the live selection and throws on
 * mismatch; ToCode emits the same check, and GetQuickTasks exposes a quick task for it.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design.Extensibility;
using System.ComponentModel;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.Web.UI.Translators.RadEditor
{
    [Serializable]
    [DataContract(Name = "EditorSelectionHtmlVerificationDescriptor")]
    [RuleEditor("SelectionHtml", typeof(EditorSelectionHtmlRuleEditor))]
    public class EditorSelectionHtmlVerificationDescriptor : StringComparisonVerificationDescriptor
    {
        private string selectionHtml;

        public EditorSelectionHtmlVerificationDescriptor()
            : base()
        {
            // Both constructors register the editor wrapper type under ControlName, so a
            // descriptor created without arguments targets the same control type.
            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl));
        }

        public EditorSelectionHtmlVerificationDescriptor(Element radEditor, string expected, StringCompareType compareType)
            : base("RadEditor", radEditor)
        {

            this.selectionHtml = expected;
            // CompareType is the rule StringCompare applies in Verify.
            this.CompareType = compareType;

            this.TargetsCustomControlTypes.Add(ControlName, typeof(RadEditorHtmlControl));
        }

        [Category("Behavior")]
        [Description("Selected Html in RadEditor")]
        [DataDriven]
        [DataMember(Name="SelectionHtml")]
        public string SelectionHtml
        {
            get 
            { 
                return this.selectionHtml; 
            }
            set
            {
                this.selectionHtml = value;
                this.OnPropertyChanged("SelectionHtml");
            }
        }

         protected override string Description
        {
            get
            {
                return String.Format("selection html '{0}' '{1}'.", this.CompareType.ToString(), this.SelectionHtml);
            }
        }
         public override void Verify(Browser targetBrowser)
         {
             RadEditorHtmlControl radEditor = this.ControlElement.As<RadEditorHtmlControl>();
             // Read from the page when the step runs, so it reflects the selection at that moment.
             string actual = radEditor.SelectionHtml;
             string expected = this.SelectionHtml;

             // A false result from StringCompare under the chosen CompareType fails the step, and
             // the exception carries both the expected and the actual HTML for the report.
             if (!ArtOfTest.WebAii.Controls.BaseControlAssert<RadEditorHtmlControl>.StringCompare(actual, expected, this.CompareType))
             {
                 throw new ArtOfTest.WebAii.Design.Exceptions.VerificationException(targetBrowser, this,
                          String.Format("Verification Failed"),
                          expected.ToString(), actual.ToString());
             }
         }

         public override void ToCode()
         {
             // Delegates to the base string-comparison code generator with the wrapper type and
             // the property to read.
             ToCode(typeof(RadEditorHtmlControl), "SelectionHtml");
         }

         public override IQuickTask[] GetQuickTasks()
         {
             return new IQuickTask[]
            {
                new EditorSelectionHtmlQuickTask()
            };
         }

    }
}
