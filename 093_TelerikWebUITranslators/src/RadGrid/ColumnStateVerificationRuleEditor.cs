/*
 * Builds the rule-editor sentence for checking a grid column's state: the text "Verify column ", a
 * column-name picker, an is/is-not picker and a state picker. InitParams must run first because it
 * creates the editors that the other methods use. InitDescriptor loads a saved descriptor into the
 * operator and state pickers. SaveDescriptor writes all picker values back, and Validate decides
 * whether saving may go ahead.
 */
using System;
using System.Collections.Generic;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.Extensibility.Editors;
using ArtOfTest.WebAii.ObjectModel;
using Telerik.Web.UI.Translators.Common;

namespace Telerik.Web.UI.Translators.RadGrid
{
    /// <summary>
    /// Grid column state rule editor.
    /// </summary>
    [CLSCompliant(false)]
    public class ColumnStateVerificationRuleEditor : RuleEditor<ColumnStateVerificationDescriptor>
    {
        #region Members

        private RuleParameterEditor<SimpleBooleanLogic> voperator;
        private RuleParameterEditor<GridColumnStateType> verificationType;
        private RuleParameterEditor<string> columnNameEditor;

        #endregion

        /// <summary>
        /// Element Targets Key.
        /// </summary>
        public override string ElementTargetsKey
        {
            // SaveDescriptor also copies this key into the descriptor's ControlName, which ties
            // the saved check to this target kind.
            get { return "RadGridColumn"; }
        }

        public override void InitDescriptor(ColumnStateVerificationDescriptor descriptor)
        {
            // Relies on InitParams having created the pickers; calling this first would
            // dereference null fields. The column-name picker is not restored here.
            voperator.SelectedValue = descriptor.IsOrIsNot;
            verificationType.SelectedValue = descriptor.ColumnState;
        }

        /// <summary>
        /// Initalize RuleParameterEditors.
        /// </summary>
        /// <param name="element"></param>
        /// <param name="withoutElement"></param>
        /// <returns></returns>
        public override IRuleParameter[] InitParams(Element element, bool withoutElement)
        {
            var verify = new StaticStringParameter("Verify column ");
            // The column choices come from the text of each header cell's first child, found
            // through the clicked cell's parent. The clicked cell's own text is passed as the
            // first argument.
            columnNameEditor = new RuleParameterEditor<string>(element.ChildNodes[0].InnerText, GetHeaderCellNames(element));
            voperator = new RuleParameterEditor<SimpleBooleanLogic>("is/is not?", false);
            verificationType = new RuleParameterEditor<GridColumnStateType>("state?", false);
           
            return new IRuleParameter[] { verify, columnNameEditor, voperator, verificationType };                        
        }

        /// <summary>
        /// Save curent state.
        /// </summary>
        /// <param name="descriptor"></param>
        public override void SaveDescriptor(ref ColumnStateVerificationDescriptor descriptor)
        {
            descriptor.ColumnName = columnNameEditor.SelectedValue;
            descriptor.IsOrIsNot = voperator.SelectedValue;
            descriptor.ColumnState = verificationType.SelectedValue;
            descriptor.ControlName = ElementTargetsKey;
        }

        /// <summary>
        /// Validates state.
        /// </summary>
        /// <param name="errorInfo"></param>
        /// <returns></returns>
        public override bool Validate(out string errorInfo)
        {
            errorInfo = String.Empty;

            // Only the operator and state pickers must be set; the column name is not checked.
            if (voperator.IsSet && verificationType.IsSet)
            {
                return true;
            }
            else
            {
                errorInfo = "Please select a value!";
                return false;
            }
        }

        /// <summary>
        /// Extracts available column header cells names from parent.
        /// </summary>
        /// <param name="headerCell"></param>
        /// <returns></returns>
        private static string[] GetHeaderCellNames(Element headerCell)
        {
            var headerName = new List<String>();

            // Visits every child of the header cell's parent, which is its row. Duplicate header
            // texts are kept, so a name can appear twice in the choices.
            foreach (var cell in headerCell.Parent.ChildNodes)
            {
                headerName.Add(cell.ChildNodes[0].InnerText);
            }

            return headerName.ToArray();
        }
    }
}
