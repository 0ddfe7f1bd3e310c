/*
 * Backs an element explorer tree. It keeps the root light element nodes and one
 * ElementNodeViewModel wrapper for each root, and exposes sort and filter descriptor collections
 * for the bound view to apply. Toolbar state for sorting, expand/collapse and filter-by-test moves
 * between fixed images and tooltips, and each setter raises a change notification. A selection
 * made through SelectedItem or SetCurrentNode goes to NotifySelectedNode, which highlights the
 * element and lists its steps through Orchestrator. Initialize must run before SyncNodes, because
 * it resolves the progress reporting service that SyncNodes relies on.
 */
using System.Windows.Media.Imaging;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using Telerik.TestStudio.BaseUI.Common;
using System;
using System.ComponentModel;
using System.Linq;
using Application = System.Windows.Application;
using Autofac;

namespace ArtOfTest.WebAii.Design.UI.ElementExplorer.Models
{
   public class ElementsExplorerViewModel : PropertyChangeNotification
   {
      /// <summary>
      /// The two lists are kept in step: AddElementsRoot appends to both, and CleanUp clears both
      /// and sets both to null. Both are created lazily by their getters.
      /// </summary>
      ObservableList<LightElementNode> _nodes;
      ObservableList<ElementNodeViewModel> _nodesViewModels;
      ElementNodeViewModel _selectedItem;

      string _filterText = string.Empty;
      bool _isFilterByTest ;
      bool _expandElements = true;
      /// <summary>
      /// Null means no sort is applied. UpdateSortOrder moves this from null to Ascending, then to
      /// Descending, then back to null.
      /// </summary>
      ListSortDirection? _currentSortType;
      TechnologyType _selectedNodeTechType;

      private IDataProgressReportingService ProgressReporterService { get; set; }
      /// <summary>
      /// Set to true in the constructor. When it is false, SetBusy does nothing.
      /// </summary>
      internal bool CanSetBusy { get; set; }

      ProgressReporterViewModel _progressReporter;
      private readonly Telerik.Windows.Data.SortDescriptorCollection _sortDescriptors = new Telerik.Windows.Data.SortDescriptorCollection();
      static BitmapImage _ascendingImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/SortAscending.png", UriKind.Relative));
      static BitmapImage _descendingImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/SortDescending.png", UriKind.Relative));
      static BitmapImage _resetSortImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/SortReset.png", UriKind.Relative));
      static BitmapImage _expandImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/elementsCollapsed.png", UriKind.Relative));
      static BitmapImage _collapseImage = new BitmapImage(
          new Uri("/ArtOfTest.WebAii.Design;component/Resources/elementsExpand.png", UriKind.Relative));
      static BitmapImage _allTestsImage = new BitmapImage(
          new Uri("/ArtOfTest.WebAii.Design;component/Resources/elementsSingle_16.png", UriKind.Relative));
      static BitmapImage _singleTestImage = new BitmapImage(new Uri("/ArtOfTest.WebAii.Design;component/Resources/elementsAll_16.png", UriKind.Relative));
      /// <summary>
      /// The starting values match the starting state: with no sort the ascending image is shown,
      /// with ExpandElements true the expand image is shown, and with the test filter off the
      /// single-test image and the all-tests tooltip are shown.
      /// </summary>
      BitmapImage _sortImage = _ascendingImage;
      string _sortToolTip = "Sort ascending";
      BitmapImage _expandCollapseImage = _expandImage;
      string _expandCollapseToolTip = "Elements are expanded, click to collapse.";
      BitmapImage _filterByTestImage = _singleTestImage;

      string _filterByTestToolTip = "Showing elements for all tests. Click to show elements for this test only.";

      private readonly Telerik.Windows.Data.FilterDescriptorCollection _filterDescriptors = new Telerik.Windows.Data.FilterDescriptorCollection();
      /// <summary>
      /// Keeps rows whose IsRelatedToActiveTest is true. UpdateActiveTestFilters adds it to
      /// FilterDescriptors on first use, and it is disabled by setting its Value to UnsetValue
      /// rather than by removing it.
      /// </summary>
      readonly Telerik.Windows.Data.FilterDescriptor _filterActiveTestDescriptor = new Telerik.Windows.Data.FilterDescriptor("IsRelatedToActiveTest", Telerik.Windows.Data.FilterOperator.IsEqualTo, true);
      /// <summary>
      /// A Name-contains filter that starts with an empty value. UpdateFilters adds it on first use
      /// and sets its value from FilterText.
      /// </summary>
      readonly Telerik.Windows.Data.FilterDescriptor _filterDescriptor = new Telerik.Windows.Data.FilterDescriptor("Name", Telerik.Windows.Data.FilterOperator.Contains, string.Empty);

      public ElementsExplorerViewModel()
      {
         CanSetBusy = true;
      }

      #region Public proprieties

      /// <summary>
      /// After CleanUp has set the field to null, the next read creates a new empty list, so
      /// bindings that re-read it after the change notification get a fresh collection.
      /// </summary>
      public ObservableList<LightElementNode> LightNodes
      {
         get
         {
            if (_nodes == null)
            {
               _nodes = new ObservableList<LightElementNode>();
            }

            return _nodes;
         }
      }

      public string FilterByTestToolTip
      {
         get
         {
            return _filterByTestToolTip;
         }
         set
         {
            if (_filterByTestToolTip != value)
            {
               _filterByTestToolTip = value;
               OnPropertyChanged("FilterByTestToolTip");
            }
         }
      }

      public BitmapImage FilterByTestImage
      {
         get
         {
            return _filterByTestImage;
         }
         set
         {
            if (_filterByTestImage != value)
            {
               _filterByTestImage = value;
               OnPropertyChanged("FilterByTestImage");
            }
         }
      }

      public ObservableList<ElementNodeViewModel> LightNodesModels
      {
         get
         {
            if (_nodesViewModels == null)
            {
               _nodesViewModels = new ObservableList<ElementNodeViewModel>();
            }

            return _nodesViewModels;
         }
      }

      /// <summary>
      /// Each call moves the sort one step through a three-state cycle, and the image and tooltip
      /// then show the next action. First call: adds an ascending Name sort and shows the
      /// descending image. Second call: clears the collection, adds a descending Name sort and
      /// shows the reset image. Third call: clears the collection and shows the ascending image
      /// again.
      /// </summary>
      public void UpdateSortOrder()
      {
         var sortor = new Telerik.Windows.Data.SortDescriptor();
         sortor.Member = "Name";
         if (_currentSortType == null)
         {
            _currentSortType = ListSortDirection.Ascending;
            sortor.SortDirection = ListSortDirection.Ascending;
            this.SortDescriptors.Add(sortor);
            SortImage = _descendingImage;
            SortToolTip = "Sort descending";
         }
         else if (_currentSortType.Value == ListSortDirection.Ascending)
         {
            sortor.SortDirection = ListSortDirection.Descending;
            this.SortDescriptors.Clear();
            this.SortDescriptors.Add(sortor);
            _currentSortType = ListSortDirection.Descending;
            SortImage = _resetSortImage;
            SortToolTip = "Clear sorting";
         }
         else
         {
            this.SortDescriptors.Clear();
            _currentSortType = null;
            SortImage = _ascendingImage;
            SortToolTip = "Sort ascending";
         }
      }

      /// <summary>
      /// Adds the root to the node list and adds its wrapper to the model list, keeping the two
      /// lists the same length. It then executes the RebindOpenedElements routed command with the
      /// application's main window as the target.
      /// </summary>
      public void AddElementsRoot(LightElementNode root)
      {
         LightNodes.Add(root);
         var model = new ElementNodeViewModel(root);
         this.LightNodesModels.Add(model);

         // This uses Application.Current.MainWindow, so it needs a running WPF application that
         // has a main window.
         RibbonCommands.RebindOpenedElements.Execute(null, Application.Current.MainWindow);
      }

      /// <summary>
      /// Clearing SelectedItem goes through NotifySelectedNode with null, which does nothing.
      /// Resetting FilterText sets the name filter back to UnsetValue if it held text. The lists
      /// are cleared, set to null and then announced, so bound views re-read them and get new
      /// lazily created lists.
      /// </summary>
      public void CleanUp()
      {
         SelectedItem = null;
         FilterText = String.Empty;
         if (_nodes != null)
         {
            _nodes.Clear();
            _nodesViewModels.Clear();
            _nodes = null;
            _nodesViewModels = null;
            OnPropertyChanged("LightNodes");
            OnPropertyChanged("LightNodesModels");
         }
      }

      /// <summary>
      /// Resolves the named progress service from the host's scoped container and hands it to
      /// ProgressReporter. Until this runs, ProgressReporterService is null and SyncNodes cannot
      /// use it.
      /// </summary>
      internal void Initialize(IUIProject host)
      {
         ProgressReporterService = host.ScopedContainer.ResolveNamed<IDataProgressReportingService>("ElementsProviderReporterKey");
         this.ProgressReporter.Initialize(ProgressReporterService);
      }

      /// <summary>
      /// Turns off progress reporting on the view model while each root syncs its children against
      /// the service. It then reports the service's Progress value as the element count in the host
      /// status bar and the trace log. Any exception is logged and not rethrown.
      /// </summary>
      internal void SyncNodes()
      {
         try
         {
            ProgressReporter.CanReportProgress = false;

            foreach (var node in this.LightNodesModels)
            {
               node.SyncChildren(ProgressReporterService);
            }

            Orchestrator.Current.UIProject.SetHostStatus("Added " + ProgressReporterService.Progress +
                                                " visual elements in the Elements Explorer tree.");
            TraceInfo.TestStudio.WriteLine("Added " + ProgressReporterService.Progress +
                                                " visual elements in the Elements Explorer tree.");
         }
         catch (System.Exception ex)
         {
            TraceInfo.TestStudio.ReportException(ex);
         }
         finally
         {
            // This runs whether or not syncing failed. It resets the service's reporting flag and
            // total count and turns progress reporting back on.
            ProgressReporterService.IsReporting = false;
            ProgressReporterService.TotalCount = 0;
            ProgressReporter.CanReportProgress = true;
         }
      }

      /// <summary>
      /// Changes ProgressReporter.IsBusy only when CanSetBusy allows it.
      /// </summary>
      internal void SetBusy(bool isBusy)
      {
         if (CanSetBusy)
         {
            ProgressReporter.IsBusy = isBusy;
         }
      }

      /// <summary>
      /// Created lazily, so Initialize and SetBusy always get the same instance.
      /// </summary>
      public ProgressReporterViewModel ProgressReporter
      {
         get
         {
            if (_progressReporter == null)
            {
               _progressReporter = new ProgressReporterViewModel();
            }

            return _progressReporter;
         }
      }

      public bool IsFilterByTest
      {
         get
         {
            return _isFilterByTest;
         }
         set
         {
            if (_isFilterByTest != value)
            {
               _isFilterByTest = value;
               OnPropertyChanged("IsFilterByTest");
            }
         }
      }

      /// <summary>
      /// The filter descriptor is updated only when the text actually changes, and only after the
      /// change notification. Setting the same value again leaves FilterDescriptors untouched.
      /// </summary>
      public string FilterText
      {
         get
         {
            return _filterText;
         }
         set
         {
            if (_filterText != value)
            {
               _filterText = value;
               OnPropertyChanged("FilterText");
               UpdateFilters(value);
            }
         }
      }
      /// <summary>
      /// When the value changes, ExpandCollapseChanged updates the image and tooltip to match it.
      /// </summary>
      public bool ExpandElements
      {
         get { return _expandElements; }
         set
         {
            if (_expandElements != value)
            {
               _expandElements = value;
               OnPropertyChanged("ExpandElements");
               ExpandCollapseChanged();
            }
         }
      }
      public Telerik.Windows.Data.SortDescriptorCollection SortDescriptors
      {
         get
         {
            return this._sortDescriptors;
         }
      }
      public Telerik.Windows.Data.FilterDescriptorCollection FilterDescriptors
      {
         get
         {
            return this._filterDescriptors;
         }
      }

      public BitmapImage SortImage
      {
         get { return _sortImage; }
         set
         {
            if (_sortImage != value)
            {
               _sortImage = value;
               OnPropertyChanged("SortImage");
            }
         }
      }

      public BitmapImage ExpandCollapseImage
      {
         get { return _expandCollapseImage; }
         set
         {
            if (_expandCollapseImage != value)
            {
               _expandCollapseImage = value;
               OnPropertyChanged("ExpandCollapseImage");
            }
         }
      }

      public string ExpandCollapseToolTip
      {
         get { return _expandCollapseToolTip; }
         set
         {
            if (_expandCollapseToolTip != value)
            {
               _expandCollapseToolTip = value;
               OnPropertyChanged("ExpandCollapseToolTip");
            }
         }
      }

      public string SortToolTip
      {
         get { return _sortToolTip; }
         set
         {
            if (_sortToolTip != value)
            {
               _sortToolTip = value;
               OnPropertyChanged("SortToolTip");
            }
         }
      }

      /// <summary>
      /// NotifySelectedNode runs before the change notification. Selecting null only updates the
      /// field and raises the notification.
      /// </summary>
      public ElementNodeViewModel SelectedItem
      {
         get { return _selectedItem; }
         set
         {
            if (_selectedItem != value)
            {
               _selectedItem = value;
               NotifySelectedNode(value);
               OnPropertyChanged("SelectedItem");
            }
         }
      }
      public TechnologyType SelectedNodeTechType
      {
         get
         {
            return this._selectedNodeTechType;
         }
         set
         {
            if (_selectedNodeTechType != value)
            {
               this._selectedNodeTechType = value;

               this.OnPropertyChanged("SelectedNodeTechType");
            }
         }
      }

      /// <summary>
      /// The IsFilterByTest setter does not call this method, so the descriptor and the toolbar
      /// icon change only when this runs. The descriptor is added once, and after that only its
      /// Value is switched: true keeps rows for the active test, and UnsetValue turns the filter
      /// off.
      /// </summary>
      internal void UpdateActiveTestFilters()
      {
         if (!FilterDescriptors.Contains(_filterActiveTestDescriptor))
         {
            FilterDescriptors.Add(_filterActiveTestDescriptor);
         }

         if (IsFilterByTest)
         {
            _filterActiveTestDescriptor.Value = true;
            FilterByTestImage = _allTestsImage;
            FilterByTestToolTip = "Showing elements for this test only. Click to show all project elements.";
         }
         else
         {
            _filterActiveTestDescriptor.Value = Telerik.Windows.Data.OperatorValueFilterDescriptorBase.UnsetValue;
            FilterByTestImage = _singleTestImage;
            FilterByTestToolTip = "Showing elements for all tests. Click to show elements for this test only.";
         }
      }

      /// <summary>
      /// Sets the field directly instead of going through the setter, so the notification is raised
      /// even when the same node is passed in. The properties panel is not shown for this path.
      /// </summary>
      internal void SetCurrentNode(ElementNodeViewModel nodeModel)
      {
         _selectedItem = nodeModel;
         OnPropertyChanged("SelectedItem");
         NotifySelectedNode(nodeModel, showProperties: false);
      }

      #endregion

      /// <summary>
      /// The descriptor is added the first time this runs. Null or empty text turns the filter off
      /// through UnsetValue. Any other text, for example "btn", keeps only rows whose Name contains
      /// "btn".
      /// </summary>
      void UpdateFilters(string filterText)
      {
         if (!FilterDescriptors.Contains(_filterDescriptor))
         {
            FilterDescriptors.Add(_filterDescriptor);
         }
         if (String.IsNullOrEmpty(filterText))
         {
            _filterDescriptor.Value = Telerik.Windows.Data.OperatorValueFilterDescriptorBase.UnsetValue;
         }
         else
         {
            _filterDescriptor.Value = filterText;
         }
      }

      /// <summary>
      /// Keeps the tooltip and image in line with ExpandElements: true shows the expand image,
      /// false shows the collapse image.
      /// </summary>
      private void ExpandCollapseChanged()
      {
         if (ExpandElements)
         {
            ExpandCollapseToolTip = "Elements are expanded, click to collapse.";
            ExpandCollapseImage = _expandImage;
         }
         else
         {
            ExpandCollapseToolTip = "Elements are collapsed, click to expand.";
            ExpandCollapseImage = _collapseImage;
         }
      }

      /// <summary>
      /// Only Element, Frame and Pattern nodes build a descriptor, highlight it on the surface and
      /// list its steps. Every other kind of node passes null for both the descriptor and the test.
      /// When showProperties is true, the node's data is also sent to the properties panel.
      /// </summary>
      void NotifySelectedNode(ElementNodeViewModel node, bool showProperties = true)
      {
         if (node != null)
         {
            var elementNode = node.ElementNode.Node;
            SetSelectedNodeTechnologyType(elementNode);
            if (elementNode.NodeData.Kind == LightNodeKind.Element || elementNode.NodeData.Kind == LightNodeKind.Frame || elementNode.NodeData.Kind == LightNodeKind.Pattern)
            {
               var descriptor = elementNode.GetElementDescriptor();
               // The descriptor is given a clone of its find expression, so the ImageSearchClauses
               // assignment below lands on the object returned by Clone.
               descriptor.FindExpressionInfo = descriptor.FindExpressionInfo.Clone() as ArtOfTest.Common.Design.ProjectModel.Elements.FindExpressionElement;
               Orchestrator.Current.HighlightElementOnSurface(descriptor);
               Test test = null;
               if (descriptor.TechnologyType.SupportsImageCapture())
               {
                  // For technologies that support image capture, this takes the first shadow whose
                  // find expression has an image search clause with a non-empty image. That
                  // shadow's clauses and owner test are then used. If no shadow matches, test
                  // stays null.
                  var matchingElement = elementNode.Shadows.Keys.Where(s => s.FindExpressionInfo.ImageSearchClauses.Any(isc => !string.IsNullOrEmpty(isc?.Image))).FirstOrDefault();
                  if (matchingElement != null)
                  {
                     descriptor.FindExpressionInfo.ImageSearchClauses = matchingElement.FindExpressionInfo.ImageSearchClauses;
                     test = matchingElement.OwnerTest;
                  }
               }

               Orchestrator.Current.ListStepsByElement(descriptor, test);
            }
            else
            {
               Orchestrator.Current.ListStepsByElement(null, null);
            }

            if (showProperties)
            {
               Orchestrator.Current.OnShowObjectProperties(elementNode.NodeData);
            }
         }
      }

      /// <summary>
      /// When the node has no associated descriptor, SelectedNodeTechType falls back to
      /// TechnologyType.Unknown.
      /// </summary>
      void SetSelectedNodeTechnologyType(ArtOfTest.Common.Design.ProjectModel.ElementNode node)
      {
         if (node.AssociatedDescriptor != null)
         {
            SelectedNodeTechType = node.AssociatedDescriptor.TechnologyType;
         }
         else
         {
            SelectedNodeTechType = TechnologyType.Unknown;
         }
      }
   }
}
