/*
 * Shows a find expression as a list of clause editors, keeps the expression in step with their
 * edits, and tests the expression or its clauses against elements. Initialize must run first: it
 * stores the expression, builds one editor per clause in order and supplies the name options that
 * AddEditor later reads from the expression. Every clause edit, addition or deletion rebuilds
 * string steps from the editors, feeds them back into the expression's Initialize and refreshes
 * the shown text. DiagnoseElement marks each clause as passed or failed, and Validate asks a host
 * to locate the element and reports the outcome as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Interaction logic for FindExpressionEditor.xaml
    /// </summary>
    public partial class FindExpressionEditor : UserControl
    {
        /// <summary>
        /// Kept in the same order as the expression's clauses and the items of
        /// ExpressionDefinition, so index c refers to the same clause in each.
        /// </summary>
        private List<FindClauseEditor> _editors;
        private IFindExpression _expression;
        /// <summary>
        /// The entry form for new clauses; it sits in the AddClause area rather than in _editors,
        /// so it never adds to the built expression.
        /// </summary>
        private FindClauseEditor _adder;

        public FindExpressionEditor()
        {
            InitializeComponent();

            _editors = new List<FindClauseEditor>();

            _adder = new FindClauseEditor();
            _adder.InitializeNew();
            AddClause.Content = _adder;
        }

        public void Initialize(ArtOfTest.Common.IFindExpression expression)
        {
            _expression = expression;
            this.ClearClauses();

            IList<ArtOfTest.Common.FindClause> clauses = expression.GetClauses(-1);
            for (int c = 0; c < clauses.Count; c++)
            {
                FindClauseEditor clause = new FindClauseEditor();

                // A chain stop recorded as c + 1 marks clause c as THEN; for example ChainStops
                // containing 2 gives the second clause a THEN link, and BuildExpression then emits
                // "|" right after it.
                clause.Initialize(
                    clauses[c],
                    expression.ChainStops.Contains(c + 1) ? ANDTHEN.THEN : ANDTHEN.AND);

                // AddEditor hooks the events only after Initialize has set the editor's values, so
                // loading clauses does not trigger UpdateExpression.
                this.AddEditor(clause);
            }

            ExpressionString.Text = expression.StringRepresentation;

            _adder.PopulateClauseNameOptions(expression.SupportedSearchType);
        }

        public void ClearDiagnosis()
        {
            foreach (FindClauseEditor editor in _editors)
            {
                editor.ClearResult();
            }
        }

        /// <summary>
        /// Re-initializing discards earlier pass and fail marks, and it makes _editors[c] line up
        /// with clause c because one editor is built per clause in the same order. Hierarchical
        /// clauses are not tested and show no result.
        /// </summary>
        public void DiagnoseElement(ArtOfTest.Common.ITargetElement element)
        {
            // Start fresh
            this.Initialize(_expression);

            IList<ArtOfTest.Common.FindClause> clauses = _expression.GetClauses(-1);
            for (int c = 0; c < clauses.Count; c++)
            {
                ArtOfTest.Common.FindClause clause = clauses[c];

                if (!clause.IsHierarchical)
                {
                    if (clause.Match(element))
                    {
                        _editors[c].SetPassResult();
                    }
                    else
                    {
                       // Get actual value of element found
                        string actualValue = clause.ExtractValue(clause.Name, element);
                        _editors[c].SetFailResult(actualValue);
                    }
                }
            }
        }   

        /// <summary>
        /// The returned text always holds the line with the searched expression followed by a FOUND
        /// or NOT FOUND line; an invalid XPath shows a dialog and leaves the target null, so it is
        /// reported as not found.
        /// </summary>
        public ArtOfTest.Common.ITargetElement Validate(ISupportSearchHost host, out string error)
        {
            System.Text.StringBuilder errors = new StringBuilder();

            errors.AppendLine(string.Format("Looking for element using: '{0}'", _expression.StringRepresentation));

            ArtOfTest.Common.ITargetElement target = null;

            try
            {
                target = host.LocateInHost(_expression.Clauses);
            }
            catch (System.Xml.XPath.XPathException xpe)
            {
                MessageBoxes.ShowErrorDialog("Invalid XPAth expression: " + xpe.Message);
            }

            if (target == null)
            {
                errors.AppendLine("=> Element 'NOT FOUND' using above expression.");
            }
            else
            {
                errors.AppendLine("=> Element 'FOUND' using above expression.");
            }

            error = errors.ToString();
            return target;
        }

        public void AddClauseToUI(string name, string value, ArtOfTest.Common.FindCompareType compareType)
        {
            FindClauseEditor clause = new FindClauseEditor();
            clause.Initialize(name, value, compareType);

            this.AddEditor(clause);

            UpdateExpression();
        }             

        /// <summary>
        /// Reads SupportedSearchType from _expression, so Initialize must have been called before
        /// any clause is added.
        /// </summary>
        private void AddEditor(FindClauseEditor editor)
        {
            editor.PopulateClauseNameOptions(_expression.SupportedSearchType);

            _editors.Add(editor);

            ExpressionDefinition.Items.Add(editor);

            editor.ClauseChanged += new EventHandler(editor_ClauseChanged);
            editor.ClauseDeleted += new EventHandler(editor_ClauseDeleted);
        }

        private void ClearClauses()
        {
            foreach (FindClauseEditor editor in _editors)
            {
                editor.ClauseChanged -= new EventHandler(this.editor_ClauseChanged);
            }

            _editors.Clear();

            ExpressionDefinition.Items.Clear();
        }

        /// <summary>
        /// Example: an editor "a=1" linked with AND followed by "b=2" linked with THEN gives the
        /// steps ["a=1", "b=2", "|"].
        /// </summary>
        private string[] BuildExpression()
        {
            List<string> clauses = new List<string>();

            foreach (FindClauseEditor editor in _editors)
            {
                string clause = editor.Clause();

                if (!String.IsNullOrEmpty(clause))
                {
                    clauses.Add(clause);
                }

                if (editor.Operator == ANDTHEN.THEN)
                {
                    clauses.Add("|");
                }
            }

            return clauses.ToArray();
        }

        private void UpdateExpression()
        {
            string[] steps = BuildExpression();

            // With no editors there are no steps, and the expression is left unchanged.
            if (steps.Length > 0)
            {
                this._expression.Initialize(steps);
                ExpressionString.Text = _expression.StringRepresentation;
            }
        }

        private void editor_ClauseChanged(object sender, EventArgs e)
        {
            UpdateExpression();
        }

        /// <summary>
        /// The last remaining clause cannot be deleted; removing one detaches both handlers, drops
        /// the editor from _editors and from the shown list, then rebuilds the expression.
        /// </summary>
        private void editor_ClauseDeleted(object sender, EventArgs e)
        {
            if (_editors.Count > 1)
            {
                FindClauseEditor editor = (FindClauseEditor)sender;
                editor.ClauseChanged -= new EventHandler(this.editor_ClauseChanged);
                editor.ClauseDeleted -= new EventHandler(this.editor_ClauseDeleted);
                _editors.Remove(editor);

                ExpressionDefinition.Items.Remove(editor);

                UpdateExpression();
            }
            else
            {
                MessageBoxes.ShowErrorDialog("You must have at least one clause in your find expression.");
            }

        }

        /// <summary>
        /// The compare type is taken as currently selected, and the adder keeps its text after the
        /// clause is added.
        /// </summary>
        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(_adder.ClauseName.Text) ||
                String.IsNullOrEmpty(_adder.ClauseValue.Text))
            {
                MessageBoxes.ShowErrorDialog("Name or Value is missing. Can't add clause.");
                
                return;
            }

            this.AddClauseToUI(_adder.ClauseName.Text, _adder.ClauseValue.Text, _adder.Compare);
        }

        public IFindExpression Expression
        {
            get
            {
                return _expression;
            }
        }
    }
}
