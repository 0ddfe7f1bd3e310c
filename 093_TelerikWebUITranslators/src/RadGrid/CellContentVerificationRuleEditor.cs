/*
 * Builds the rule editor for checking a grid data cell's text: a fixed label, a comparison-type
 * choice and a text field prefilled from the cell. InitParams must run first because it creates
 * the two editor fields. InitDescriptor then loads a saved descriptor into them, Validate checks
 * them and SaveDescriptor writes them back.
 */
using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Controls.HtmlControls.HtmlAsserts;
using ArtOfTest.WebAii.Design.Translation;
using ArtOfTest.WebAii.ObjectModel;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using Telerik.Web.UI.Translators.Common;
using ArtOfTest.WebAii.Exceptions;

namespace Telerik.Web.UI.Translators.RadGrid
{
    [System.CLSCompliant(false)]
    public class CellContentVerificationRuleEditor : RuleEditor<TableCellContentForRuleEditorVerificationDescriptor>
    {
        private RuleParameterEditor<string> textEditor;

        private StringCompareParameter compareType;

        public override string ElementTargetsKey
        {
            get
            {
                // Used both for element targeting and, on save, as the descriptor's ControlName.
                return "RadGridDataCell";
            }
        }

        public override void InitDescriptor(TableCellContentForRuleEditorVerificationDescriptor descriptor)
        {
            textEditor.SelectedValue = descriptor.CellContent;
            compareType.SelectedValue = descriptor.CompareType;
        }

        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            StaticStringParameter staticStringParameter = new StaticStringParameter("Verify Cell Text");

            RadGridDataCellHtmlControl radGridDataCell = element.As<RadGridDataCellHtmlControl>();
            compareType = new StringCompareParameter();
            // Both value arguments are the cell's current text.
            textEditor = new RuleParameterEditor<string>(radGridDataCell.TextContent, radGridDataCell.TextContent, true);


            return new IRuleParameter[] { staticStringParameter, compareType, textEditor };
        }

        public override void SaveDescriptor(ref TableCellContentForRuleEditorVerificationDescriptor descriptor)
        {
            descriptor.CellContent = textEditor.SelectedValue;
            descriptor.CompareType = compareType.SelectedValue;
            // Also stamps the target key, so a saved descriptor always points at RadGridDataCell.
            descriptor.ControlName = ElementTargetsKey;
        }

        public override bool Validate(out string errorInfo)
        {
            errorInfo = String.Empty;
            // Only the comparison type is required; the step validates whatever the text holds,
            // including an empty cell.
            if (compareType.IsSet)
            {
                return true;
            }
            errorInfo = "Please select a value!";
            return false;
        }
    }
}
