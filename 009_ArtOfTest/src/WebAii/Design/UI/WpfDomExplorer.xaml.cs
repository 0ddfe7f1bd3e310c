using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using ArtOfTest.Common;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// The DOM explorer view: the element tree of an automation host (a page, its frames and plugins, a WPF
    /// application) with its view mode, host selector, search box and status line. The work is its
    /// DomExplorerController's; the view hands its toolbar's commands to it.
    /// </summary>
    public partial class WpfDomExplorer : UserControl
    {
        public WpfDomExplorer()
            : this(false)
        {
        }

        /// <summary>
        /// toolbarFullMode shows the whole toolbar (the explorer standing alone in its own window).
        /// </summary>
        public WpfDomExplorer(bool toolbarFullMode)
        {
            InitializeComponent();
            DomExplorerToolbarViewModel = new DomExplorerToolbarViewModel();
            DomExplorerToolbarViewModel.ToolbarFullMode = toolbarFullMode;
            DomExplorerToolbarViewModel.PropertyChanged += DomExplorerToolbarViewModel_PropertyChanged;
            StatusBarViewModel = new DomExplorerStatusBarViewModel();
            StatusBarViewModel.PropertyChanged += (sender, e) => statusText.Text = StatusBarViewModel.StatusText;
            HostSelector.ItemsSource = DomExplorerToolbarViewModel.DisplayHosts;
            Controller = new DomExplorerController(this);
            UpdateResultButtons();
        }

        public DomExplorerController Controller { get; private set; }

        public DomExplorerToolbarViewModel DomExplorerToolbarViewModel { get; private set; }

        public DomExplorerStatusBarViewModel StatusBarViewModel { get; private set; }

        public static readonly DependencyProperty RootNodeProperty = DependencyProperty.Register("RootNode", typeof(ITargetElement), typeof(WpfDomExplorer), new PropertyMetadata(null, OnRootNodeChanged));

        /// <summary>
        /// The element the tree starts from; null starts from the host's root. Setting it (the find element
        /// dialog binds its model's RootNode) fills the tree from it on its host.
        /// </summary>
        public ITargetElement RootNode
        {
            get { return (ITargetElement)GetValue(RootNodeProperty); }
            set { SetValue(RootNodeProperty, value); }
        }

        /// <summary>
        /// Raised with the element of the selected row when the user marks it (the row's Mark element).
        /// </summary>
        public event EventHandler<GenericEventArgs<ITargetElement>> StarElementSelected;

        /// <summary>
        /// Raised after the mark when the user asks the selected row's element to replace the one edited (the row's
        /// Replace element).
        /// </summary>
        public event EventHandler ReplaceElement;

        static void OnRootNodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ITargetElement root = e.NewValue as ITargetElement;
            if (root != null)
            {
                ((WpfDomExplorer)d).PopulateTree(root.Host);
            }
        }

        /// <summary>
        /// Readies the view for a host (the controller's UnBind disables it).
        /// </summary>
        public void Bind()
        {
            IsEnabled = true;
        }

        public void PopulateTree(IAutomationHost host)
        {
            Controller.PopulateTree(host);
        }

        void DomExplorerToolbarViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateResultButtons();
        }

        void UpdateResultButtons()
        {
            previousResultButton.IsEnabled = DomExplorerToolbarViewModel.IsSearchResultPreviousButtonEnabled;
            nextResultButton.IsEnabled = DomExplorerToolbarViewModel.IsSearchResultNextButtonEnabled;
        }

        void hierarchalToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Controller.HierarchalChanged();
        }

        void tagNameToolStripMenuItem_Click(object sender, RoutedEventArgs e)
        {
            Controller.TagNameChanged();
        }

        void HostSelector_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HostTreeNode host = HostSelector.SelectedItem as HostTreeNode;
            if (host != null)
            {
                Controller.SwitchToHost(host);
            }
        }

        void ExpressionText_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                Controller.SearchByText(ExpressionText.Text);
            }
        }

        void searchTextButton_Click(object sender, RoutedEventArgs e)
        {
            Controller.SearchByText(ExpressionText.Text);
        }

        void searchExpressionButton_Click(object sender, RoutedEventArgs e)
        {
            Controller.SearchByExpression(ExpressionText.Text);
        }

        void previousResultButton_Click(object sender, RoutedEventArgs e)
        {
            Controller.ShowPrevResult();
        }

        void nextResultButton_Click(object sender, RoutedEventArgs e)
        {
            Controller.ShowNextResult();
        }

        void refreshButton_Click(object sender, RoutedEventArgs e)
        {
            Controller.RefreshDomExplorer(true);
        }

        void markElementMenuItem_Click(object sender, RoutedEventArgs e)
        {
            DomTreeNode node = domTree.SelectedItem as DomTreeNode;
            if (node != null && node.Element != null && StarElementSelected != null)
            {
                StarElementSelected(this, new GenericEventArgs<ITargetElement>(node.Element));
            }
        }

        void replaceElementMenuItem_Click(object sender, RoutedEventArgs e)
        {
            markElementMenuItem_Click(sender, e);
            if (ReplaceElement != null)
            {
                ReplaceElement(this, EventArgs.Empty);
            }
        }
    }
}
