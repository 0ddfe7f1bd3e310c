/*
 * Holds the element tree shown when picking an element and filters it by name. Initialize stores
 * the explorer, copies the element hierarchy under a root node into ElementViewModel objects, and
 * keeps only top-level branches whose descriptor fits the requested technology. It then publishes
 * the result through Nodes. Changing NameFilter pushes a Name-contains filter onto the explorer's
 * RadTreeListView, so Initialize has to run before the filter is first changed.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.Common;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace ArtOfTest.WebAii.Design.UI.FindExpressionBuilder.ViewModels
{
    /// <summary>
    /// Represents the View Model part of SelectElement.xaml.
    /// This class notifies the SelectElement.xaml of the changes in it and
    /// updates that according to the filter and source.
    /// </summary>
    class SelectElementModel : PropertyChangeNotification
    {
        #region Fields

        IElementsExplorer _explorer;
        ObservableCollection<ElementViewModel> _nodes;
        string _nameFilter;

        #endregion

        #region Properties
        
        public ObservableCollection<ElementViewModel> Nodes
        {
            get { return _nodes; }
            set
            {
                _nodes = value;
                OnPropertyChanged("Nodes");
            }
        }
        
        public string NameFilter
        {
            get { return _nameFilter; }
            set
            {
                if (_nameFilter != value)
                {
                    _nameFilter = value;
                    OnPropertyChanged("NameFilter");

                    this.ApplyFilter();
                }
            }
        }

        #endregion

        #region Methods


        public SelectElementModel()
        {   
            
        }

        private void ApplyFilter()
        {
            // An empty or null filter removes every descriptor. Otherwise the single name
            // descriptor is kept in slot 0 and replaced each time, so typing bt and then btn
            // leaves one filter, Name contains btn.
            if (string.IsNullOrEmpty(_nameFilter))
            {
                this._explorer.RadTreeListView.FilterDescriptors.Clear();
                return;
            }
            
            var filterDescriptor = new FilterDescriptor("Name", FilterOperator.Contains, this._nameFilter);
            
            if (this._explorer.RadTreeListView.FilterDescriptors.Count > 0)
                this._explorer.RadTreeListView.FilterDescriptors[0] = filterDescriptor;
            else
                this._explorer.RadTreeListView.FilterDescriptors.Add(filterDescriptor);
        }

        internal void Initialize(IElementsExplorer explorer, ElementNode rootNode, TechnologyType techType)
        {
            this._explorer = explorer;

            // The tree is built into a fresh collection and assigned once, so the view sees a
            // single Nodes change rather than a partly filled tree.
            var newNodes = new ObservableCollection<ElementViewModel>();
            PopulateTree(explorer, techType, newNodes, rootNode, null);

            Nodes = newNodes;
        }

        private void PopulateTree(IElementsExplorer explorer, TechnologyType techType, ObservableCollection<ElementViewModel> nodes, ElementNode rootNode, ElementViewModel parent)
        {
            // Only the root's direct children are tested: children without a descriptor are
            // skipped, and the root itself is never added.
            foreach (ElementNode node in rootNode.Children)
            {
                if (node.AssociatedDescriptor != null)
                {
                    if (techType == TechnologyType.Any || this.MatchesTechnologyType(techType, node.AssociatedDescriptor.TechnologyType))
                    {
                        // Once a top-level child passes, its whole subtree is copied without
                        // further technology or descriptor checks.
                        PopulateTreeRecursively(explorer, nodes, node, null);
                    }
                }
            }
        }

        private bool MatchesTechnologyType(TechnologyType techType, TechnologyType descriptorTechType)
        {
            // A Web descriptor fits a Web, WebCE or WPF request; any other descriptor must equal
            // the request exactly. So a WPF descriptor is dropped for a Web request, while a Web
            // descriptor is kept for a WPF request.
            if (descriptorTechType == TechnologyType.Web)
            {
                if (techType == TechnologyType.Web || techType == TechnologyType.WebCE || techType == TechnologyType.WPF)
                    return true;
            }
            else if (descriptorTechType == techType)
                return true;
            return false;
        }

        private void PopulateTreeRecursively(IElementsExplorer explorer, ObservableCollection<ElementViewModel> nodes, ElementNode topNode, ElementViewModel parent)
        {
            // Depth-first copy: each view model is added to its parent's Children before its own
            // children are built, so the order of the ElementNode tree is kept.
            ElementViewModel node = new ElementViewModel(topNode, explorer, parent);

            nodes.Add(node);

            foreach (ElementNode childNode in topNode.Children)
            {
                PopulateTreeRecursively(explorer, node.Children, childNode, node);
            }
        }
        #endregion

    }
}
