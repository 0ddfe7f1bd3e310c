/*
 * Lets the user pick one node from the project's element tree inside a modal dialog, filtered to a
 * single technology type. The constructor gives the view model the project's element root and the
 * filter. When the control loads, the tree is fully expanded and the item matching the preselected
 * node is selected and scrolled into view. Each selection change turns the Select (OK) button on
 * only when the chosen node's kind is one of the two accepted kinds. SelectedNode exposes the
 * tree's current selection.
 */
using System;
using System.Windows;
using System.Windows.Forms;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels;
using Telerik.TestStudio.BaseUI.UI;
using Telerik.TestStudio.BaseUI.UI.CommonDialogs;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

namespace ArtOfTest.WebAii.Design.UI
{
    internal partial class SelectElementControl : ModalDialogContentBase, IElementsExplorer
    {
        /// <summary>
        /// These are the kind values IsNodeAnElement accepts as selectable; any other kind leaves
        /// Select disabled.
        /// </summary>
        private const int NODEKIND_ELEMENT = 4;
        private const int NODEKIND_CONTROL = 5;

        private TechnologyType _currentTechType;
        /// <summary>
        /// This is the node to preselect on load. It is cleared after the first Loaded so that a
        /// later Loaded event does not override the user's selection.
        /// </summary>
        private ElementViewModel _sourceNode;

        internal ElementViewModel SelectedNode
        {
            get
            {
                // Returns null when nothing is selected or when the selected item is not an
                // ElementViewModel.
                return RadTreeListView.SelectedItem as ElementViewModel;
            }
        }

        public SelectElementControl(TechnologyType filterTechType, ElementViewModel selectedItem)
        {
            _currentTechType = filterTechType;
            _sourceNode = selectedItem;

            StylesLoader.LoadStylesForNonStandalone(this,
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/Brushes.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PropertyGridStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/CustomScrollViewerStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/ListBoxStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/LayoutStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/PathStyles.xaml",
                "pack://application:,,,/Telerik.TestStudio.Theme;component/Styles/FindElementStyles.xaml");
            InitializeComponent();

            // This runs after InitializeComponent and fills the tree from the project's element
            // root, filtered to _currentTechType.
            Model.Initialize(this, Orchestrator.Current.Project.Elements.Root, _currentTechType);
            this.Loaded += SelectElementControl_Loaded;
        }

        #region Event Handlers
        void SelectElementControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The filter's enum name is inserted to give "Select <name> Element". This title is
            // requested in place of the fixed Title value.
            string title = string.Format("Select {0} Element", _currentTechType);
            this.OnRequestTitleChange(title);

            // The tree is expanded before the search below, which walks RadTreeListView.Items.
            RadTreeListView.ExpandAllHierarchyItems();

            if (_sourceNode != null)
            {
                foreach (ElementViewModel item in RadTreeListView.Items)
                {
                    // Items are matched by ElementNode equality, not by view-model identity, so a
                    // different wrapper around the same node still matches. Only the first match
                    // is selected.
                    if (item.ElementNode.Equals(_sourceNode.ElementNode))
                    {
                        RadTreeListView.SelectedItem = item;
                        RadTreeListView.ScrollIntoView(item);
                        break;
                    }
                }
                _sourceNode = null;
            }
        }

        public override string Title
        {
            get { return "Select Element"; }
        }

        public override DialogResult[] GetButtons()
        {
            return new DialogResult[] { DialogResult.OK, DialogResult.Cancel };
        }

        public override string OverrideButtonText(DialogResult button)
        {
            if (button == DialogResult.OK)
            {
                return "Select";
            }
            return "Cancel";
        }

        public override void InitializeButtonStates()
        {
            // Select starts disabled and is enabled only by a selection change that picks an
            // accepted node.
            this.OnButtonStateChanged(DialogResult.OK, false);
        }

        #endregion

        #region IElementsExplorer Implementation

        public RadTreeListView RadTreeListView
        {
            get { return _elementsTree; }
        }

        public void SetCurrentNode(ElementViewModel node)
        {
            //not implemented
        }

        public void SetCurrentPageNode(ElementViewModel node)
        {
            //not implemented
        }

        private void _elementsTree_SelectionChanged(object sender, SelectionChangeEventArgs e)
        {
            // With nothing selected, the handler returns early and the button keeps its previous
            // state.
            if (SelectedNode == null) return;

            bool valid = false;
            ElementNode node = SelectedNode.ElementNode;
            // If the selected item's ElementNode is null or its kind is not accepted, valid stays
            // false and Select is disabled.
            if (node != null && IsNodeAnElement(node))
            {
                valid = true;
            }

            this.OnButtonStateChanged(DialogResult.OK, valid);
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Returns true only when the kind equals NODEKIND_ELEMENT or NODEKIND_CONTROL. The caller
        /// checks node for null before calling, and NodeData is read directly.
        /// </summary>
        private static bool IsNodeAnElement(ElementNode node)
        {
            return (node.NodeData.Kind == NODEKIND_ELEMENT ||
                node.NodeData.Kind == NODEKIND_CONTROL);
        }
        #endregion

        #region IElementsExplorer Implementation

        public void SelectElement(ElementNode elementNode)
        {
            throw new NotSupportedException();
        }

        public void FixElementRelationToActiveTest(ElementNode element, bool isNewElement)
        {
            //not implemented
        }

        public void RemoveNode(ElementNode elementNode)
        {
            throw new NotSupportedException();
        }

        public void RefreshElements(bool reload = true)
        {
            //not implemented
        }

        public void ResetErrorStyles()
        {
            //not implemented
        }
        #endregion
    }
}
