using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// Interaction logic for FindExpressionEditor.xaml
    /// </summary>
    public partial class FindExpressionEditor : UserControl
    {
        #region Private Fields

        /// <summary>
        /// Kept in the same order as the items shown and as the clauses of the expression, so index
        /// i refers to clause i.
        /// </summary>
        private System.Collections.Generic.List<FindClauseEditor> _editors;
        private IFindExpression _expression;

        private FindClauseEditor _adder;

        #endregion

        #region Construction and Initialization

        public FindExpressionEditor()
        {
            InitializeComponent();

            _editors = new List<FindClauseEditor>();

            _adder = new FindClauseEditor();
            _adder.InitializeNew();
            AddClause.Content = _adder;
        }

        /// <summary>
        /// Intialize the editor with an find expression, this method will
        /// populate all necessary UI elements based on the expression
        /// </summary>
        /// <param name="expression">The find expression to use</param>
        public void Initialize(IFindExpression expression)
        {
            // Every later method uses this expression, so Initialize must run before any clause is
            // added or checked.
            _expression = expression;

            ClearClauses();
            // ChainStops holds the position after each chain end, so clause i ends its segment
            // when i + 1 is in it.
            IList<FindClause> clauses = expression.GetClauses(-1);
            for (int i = 0; i < clauses.Count; i++)
            {
                FindClauseEditor editor = new FindClauseEditor();
                editor.Initialize(clauses[i],
                    expression.ChainStops.Contains(i + 1)
                    ? ANDTHEN.THEN
                    : ANDTHEN.AND
                    );

                AddEditor(editor);
            }

            ExpressionString.Text = expression.StringRepresentation;

            // populate all drop down hints
            _adder.PopulateClauseNameOptions(expression.SupportedSearchType);
        }

        #endregion

        #region Public Methods

        public void ClearDiagnosis()
        {
            foreach (FindClauseEditor editor in _editors)
                editor.ClearResult();
        }

        /// <summary>
        /// Rebuilds every row first, which clears earlier results and keeps _editors in step with
        /// the clauses.
        /// </summary>
        public void DiagnoseElement(ITargetElement element)
        {
            // reset all
            this.Initialize(_expression);

            IList<FindClause> clauses = this._expression.GetClauses(-1);
            for (int i = 0; i < clauses.Count; i++)
            {
                FindClause clause = clauses[i];
                // Hierarchical clauses get no pass or fail mark.
                if (!clause.IsHierarchical)
                {
                    // Relies on _editors[i] matching clauses[i], which Initialize sets up just
                    // above.
                    if (clause.Match(element))
                        _editors[i].SetPassResult();
                    else
                    {
                        // extract actual value
                        string actualValue = clause.ExtractValue(clause.Name, element);
                        _editors[i].SetFailResult(actualValue);
                    }
                }
            }
        }

        /// <summary>
        /// Calling this method to validate the current find expression against the host element. The method
        /// validates the expression and generates text to display and informs the user if an
        /// element is found
        /// </summary>
        /// <param name="host">The host to search in</param>
        /// <param name="error">Text describing the search and whether an element was found</param>
        /// <returns>The first match found using the current find expressions, if no Matches are found then null is returned</returns>
        public ITargetElement Validate(ISupportSearchHost host, out string error)
        {
            StringBuilder sb = new StringBuilder();
            sb.AppendLine(string.Format("Looking for element using: '{0}'",
                this._expression.StringRepresentation));

            ITargetElement located = null;
            try
            {
                // An invalid XPath shows a dialog and leaves located null, so the text then
                // reports NOT FOUND.
                located = host.LocateInHost(this._expression.Clauses);
            }
            catch (System.Xml.XPath.XPathException e)
            {
                MessageBoxes.ShowErrorDialog("Invalid XPAth expression: " + e.Message);
            }

            if (located == null)
            {
                sb.AppendLine("=> Element 'NOT FOUND' using above expression.");
            }
            else
            {
                sb.AppendLine("=> Element 'FOUND' using above expression.");
            }

            error = sb.ToString();
            return located;
        }

        /// <summary>
        /// Add a FindClause based on specified input to the UI to support
        /// user interaction
        /// </summary>
        public void AddClauseToUI(string name, string value, FindCompareType compareType)
        {
            FindClauseEditor editor = new FindClauseEditor();
            editor.Initialize(
                name,
                value,
                compareType
                );

            AddEditor(editor);

            UpdateExpression();
        }

        public IFindExpression Expression
        {
            get { return _expression; }
        }

        #endregion

        #region Private

        private void AddEditor(FindClauseEditor editor)
        {
            // Requires _expression to be set, since SupportedSearchType is read from it.
            editor.PopulateClauseNameOptions(
                _expression.SupportedSearchType
                );
            _editors.Add(editor);

            // add item to panel
            ExpressionDefinition.Items.Add(editor);
            // hook event
            editor.ClauseChanged += new EventHandler(editor_ClauseChanged);
            editor.ClauseDeleted += new EventHandler(editor_ClauseDeleted);
        }

        /// <summary>
        /// ClauseDeleted handlers stay attached here; only ClauseChanged is removed.
        /// </summary>
        private void ClearClauses()
        {
            // first remove Event hookins
            foreach (FindClauseEditor editor in _editors)
                editor.ClauseChanged -= new EventHandler(editor_ClauseChanged);

            _editors.Clear();
            // now update UI
            ExpressionDefinition.Items.Clear();
        }

        /// <summary>
        /// Serialize the current find expression UI into clause strings
        /// </summary>
        private string[] BuildExpression()
        {
            List<string> exprs = new List<string>();

            foreach (FindClauseEditor editor in _editors)
            {
                string expr = editor.Clause();
                if (!string.IsNullOrEmpty(expr))
                    exprs.Add(expr);
                // A THEN row adds "|" after its clause to end the chain segment, so A(THEN), B
                // gives "A", "|", "B".
                if (editor.Operator == ANDTHEN.THEN)
                    exprs.Add("|");
            }
            return exprs.ToArray();
        }

        private void UpdateExpression()
        {
            string[] expr = BuildExpression();
            // An empty list leaves the expression and its text as they were.
            if (expr.Length > 0)
            {
                this._expression.Initialize(expr);
                ExpressionString.Text = _expression.StringRepresentation;
            }
        }

        #endregion

        #region Event Handlers

        void editor_ClauseChanged(object sender, EventArgs e)
        {
            UpdateExpression();
        }

        void editor_ClauseDeleted(object sender, EventArgs e)
        {
            // The last clause can't be removed; an expression always keeps at least one.
            if (_editors.Count > 1)
            {
                FindClauseEditor fce = (FindClauseEditor)sender;
                // first unhook event
                fce.ClauseChanged -= new EventHandler(editor_ClauseChanged);
                fce.ClauseDeleted -= new EventHandler(editor_ClauseDeleted);

                _editors.Remove(fce);
                ExpressionDefinition.Items.Remove(fce);

                UpdateExpression();
            }
            else
                MessageBoxes.ShowErrorDialog("You must have at least one clause in your find expression.");
        }

        private void AddButton_Click(object sender, RoutedEventArgs e)
        {
            // Both name and value must be set; the compare type always has a selection.
            if (string.IsNullOrEmpty(_adder.ClauseName.Text) ||
                string.IsNullOrEmpty(_adder.ClauseValue.Text))
            {
                MessageBoxes.ShowErrorDialog("Name or Value is missing. Can't add clause.");
                return;
            }

            AddClauseToUI(
                _adder.ClauseName.Text,
                _adder.ClauseValue.Text,
                _adder.Compare
                );
        }

        #endregion
    }
}
