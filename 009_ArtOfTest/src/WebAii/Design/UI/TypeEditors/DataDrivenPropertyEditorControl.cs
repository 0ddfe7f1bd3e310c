/*
 * Binds data-driven properties of an AutomationDescriptor to binding expressions. Initialize lists
 * every public property of the descriptor's runtime type that carries DataDrivenAttribute under a
 * single root node. It uses image 1 for properties that already have an entry in
 * DataBindingExpressions and image 0 for the rest. Selecting a property loads its stored
 * expression into the text box. The Set button, the Clear button and the Return key all go through
 * button1_Click, which validates the text, writes it back through UpdateProperty and closes the
 * hosting form on success.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.Extensibility;
using System.Reflection;
using ArtOfTest.Common.Design.Data;
using ArtOfTest.Common.Design.UI;

namespace ArtOfTest.WebAii.Design.UI.TypeEditors
{
    internal partial class DataDrivenPropertyEditorControl : UserControl
    {
        /// <summary>
        /// The descriptor is edited in place; UpdateProperty changes its DataBindingExpressions
        /// dictionary directly.
        /// </summary>
        AutomationDescriptor _descriptor;

        public DataDrivenPropertyEditorControl(AutomationDescriptor descriptor)
        {
            InitializeComponent();
            _descriptor = descriptor;
            Initialize();
            // Attached after Initialize, so the first property, selected there, has its
            // expression loaded into the box explicitly below.
            propTreeView.AfterSelect += new TreeViewEventHandler(propTreeView_AfterSelect);            
            if (propTreeView.SelectedNode != null)
            {
                propTreeView_AfterSelect(propTreeView, new TreeViewEventArgs(propTreeView.SelectedNode));
            }
        }

        private void propTreeView_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (_descriptor.DataBindingExpressions.ContainsKey(e.Node.Text))
            {
                txtBxExpression.Text = _descriptor.DataBindingExpressions[e.Node.Text];
            }
        }

        /// <summary>
        /// With no data-driven properties the root gets no children and nothing is selected, so the
        /// constructor skips loading an expression.
        /// </summary>
        private void Initialize()
        {
            propTreeView.Nodes.Clear();
            TreeNode node = new TreeNode("Properties");
            string[] properties = GetDataDrivenProperties();
            TreeNode propNode;
            foreach (string prop in properties)
            {
                propNode = new TreeNode(prop);
                if (_descriptor.DataBindingExpressions.ContainsKey(prop))
                {
                    propNode.ImageIndex = 1;
                    propNode.SelectedImageIndex = 1;
                }
                else
                {
                    propNode.ImageIndex = 0;
                    propNode.SelectedImageIndex = 0;
                }
                node.Nodes.Add(propNode);
            }
            
            propTreeView.Nodes.Add(node);
            node.ExpandAll();
            if (node.Nodes.Count > 0)
            {
                propTreeView.SelectedNode = node.Nodes[0];
            }
        }

        /// <summary>
        /// Returns true only when the dictionary changed: a binding was replaced, removed or added.
        /// The root node, which has no parent, returns false. An empty expression on a property
        /// with no binding also returns false, though its icon is still reset to 0.
        /// </summary>
        private bool UpdateProperty(TreeNode node, string expression)
        {
            if (node.Parent == null)
            {
                return false;
            }
            string name = node.Text;
            if (_descriptor.DataBindingExpressions.ContainsKey(name))
            {
                if (string.IsNullOrEmpty(expression))
                {
                    _descriptor.DataBindingExpressions.Remove(name);
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                }
                else
                {
                    _descriptor.DataBindingExpressions[name] = expression;
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                }
                return true;
            }
            else
            {
                if (!string.IsNullOrEmpty(expression))
                {
                    _descriptor.DataBindingExpressions.Add(name, expression);
                    node.ImageIndex = 1;
                    node.SelectedImageIndex = 1;
                    return true;
                }
                else
                {
                    node.ImageIndex = 0;
                    node.SelectedImageIndex = 0;
                }
            }
            return false;
        }

        private string[] GetDataDrivenProperties()
        {
            List<string> results = new List<string>();
            PropertyInfo[] properties =_descriptor.GetType().GetProperties();
            foreach(PropertyInfo prop in properties)
            {
                if(prop.GetCustomAttributes(typeof(DataDrivenAttribute), true).Length > 0)
                {
                    results.Add(prop.Name);
                }
            }
            return results.ToArray();
        }

        /// <summary>
        /// An empty box passes validation and, through UpdateProperty, removes an existing binding.
        /// Non-empty text must yield at least one DataResolver match, or an error is shown and
        /// nothing is stored.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            bool ok = true;
            
            // Check expression validity
            if (DataResolver.GetMatches(txtBxExpression.Text.Trim()).Count == 0 && 
                !string.IsNullOrEmpty(txtBxExpression.Text.Trim()))
            {
                MessageBoxes.ShowErrorDialog("Binding Information must contain at least one binding expression.", MessageBoxButtons.OK);
                ok = false;
            }
             // Update property            
            else  if (propTreeView.SelectedNode != null)
            {
                if (!UpdateProperty(propTreeView.SelectedNode, txtBxExpression.Text.Trim()))
                {
                    MessageBoxes.ShowWarningDialog("Please select a property in the treeview above to set the expression to.", MessageBoxButtons.OK);
                    ok = false;
                }
            }
            else
            {
                MessageBoxes.ShowWarningDialog("Please select a property in the treeview above to set the expression to.", MessageBoxButtons.OK);
                ok = false;
            }
            // Runs on every path, whether or not the update worked: focus returns to the tree and
            // the descriptor announces a change to DataBindingExpressions. Only a successful
            // update closes the form.
            propTreeView.Select();
            _descriptor.OnPropertyChanged("DataBindingExpressions");
            if (ok)
            {
                FindForm().Close();
            }
        }

        /// <summary>
        /// Clearing first makes Set see an empty expression, which removes an existing binding and
        /// closes the form. For an unbound property UpdateProperty returns false, so the warning
        /// appears instead.
        /// </summary>
        private void button2_Click(object sender, EventArgs e)
        {
            txtBxExpression.Clear();
            button1_Click(this, e);
        }

        /// <summary>
        /// Pressing Return in the expression box acts like pressing Set.
        /// </summary>
        private void EnterKeyPress(object sender, PreviewKeyDownEventArgs e)
        {
            if (e.KeyCode == Keys.Return)
            {
                button1_Click(this, e);
            }
        }
    }
}
