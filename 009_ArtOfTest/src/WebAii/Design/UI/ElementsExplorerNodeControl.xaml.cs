/*
 * Shows a preview image in the tooltip of an element tree node whose shadow descriptors carry an
 * image search clause. When the tooltip opens, it picks the first shadow with a non-empty image,
 * finds an image store holding that image on a background task, and posts the loaded bitmap back
 * to the view model through the dispatcher. The store lookup tries the shadow's owning test first,
 * then stores already loaded on other shadows, then .imgstore files beside the node's remaining
 * tests. Closing the tooltip clears the image.
 */
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers.Extensions;
using ArtOfTest.WebAii.Design.UI.ElementExplorer.Models;
using ArtOfTest.WebAii.Design.UI.Helpers;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.TreeListView;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Interaction logic for ElementsExplorerNodeControl.xaml
    /// </summary>
    public partial class ElementsExplorerNodeControl : UserControl
    {
        internal ToolTip toolTip;

        public ElementsExplorerNodeControl() { InitializeComponent(); }

        private void StackPanel_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            TreeListViewRow row = this.ParentOfType<TreeListViewRow>();
            if (row != null)
            {
                // The press is swallowed only when the row is already selected, so it never
                // reaches the row's own handlers; on an unselected row it passes through and
                // selects the row.
                e.Handled = row.IsSelected;
            }
        }

        public ElementNodeViewModel ViewModel => DataContext as ElementNodeViewModel;

        private void OnToolTipOpened(object sender, RoutedEventArgs e)
        {
            ElementNodeViewModel model = ViewModel;

            if (model == null) return;

            var node = model.ElementNode?.Node;

            if (node == null) return;

            // Nodes without NodeData still go on; only nodes of a known non-element kind are
            // skipped.
            if (node.NodeData != null && node.NodeData.Kind != LightNodeKind.Element)
                return;

            // The null-conditional on each clause lets lists that contain null entries be scanned
            // without throwing.
            var firstShadowWithImage = node.Shadows.Keys.Where(s => s.FindExpressionInfo.ImageSearchClauses.Any(isc => !string.IsNullOrEmpty(isc?.Image))).FirstOrDefault();

            var imgClause = firstShadowWithImage?.FindExpressionInfo.ImageSearchClauses.Where(isc => !string.IsNullOrEmpty(isc?.Image)).FirstOrDefault();

            if (imgClause == null) return;

            // Finding the store and decoding the image can read files from disk, so that work runs
            // off the UI thread; only the property assignment is marshalled back to the
            // dispatcher.
            Task.Run(() =>
            {
                TestElementImageStore store = GetAppliedImageStore(model,node, firstShadowWithImage, imgClause);
                if (store == null) return;
                var loadedImage = ImageStoreHelper.GetBitmapImage(store, imgClause.Image);

                this.Dispatcher.InvokeAsync(() => model.ToolTipImage = loadedImage);
            });
        }

        private TestElementImageStore GetAppliedImageStore(ElementNodeViewModel model, ElementNode node, ElementDescriptor firstShadowWithImage, ImageSearchClause imgClause)
        {
            TestElementImageStore store = null;

            //look for an image store existing in the shadow.. find the first shadow image store existing,
            //and check if the shadow is of a test the image belongs to

            if (firstShadowWithImage.OwnerTest != null)
            {
                store = firstShadowWithImage.OwnerTest?.ElementImageStore;

                // When the owning test has no loaded store, one is built from the test's .imgstore
                // path without checking that it contains the image key.
                if (store == null)
                    store = InitImageStore(firstShadowWithImage.OwnerTest.Path);
            }
            else
            {
                // This query is deferred, so it is evaluated again by each of the two queries that
                // use it below.
                var storedShadows = node.Shadows.Keys.Where(s => s.OwnerTest?.ElementImageStore != null);

                store = storedShadows
                    .Select(s => s.OwnerTest.ElementImageStore)
                    .Where(st => st.GetAllKeys().Contains(imgClause.Image))
                    .FirstOrDefault();

                if (store == null)
                {
                    var shadowTests = storedShadows.Select(s => s.OwnerTest.Path);

                    // Tests already covered by a loaded store are skipped: for a node used by
                    // tests A, B and C where only A's shadow has a store, only B and C are probed,
                    // and the first store holding the key wins.
                    foreach (string testPath in model.ElementNode.GetTestsPathsForLightNode().Except(shadowTests))
                    {
                        string imagestorePath = Path.ChangeExtension(testPath, "imgstore");

                        if (File.Exists(imagestorePath))
                        {
                            var currStore = new TestElementImageStore(null);
                            currStore.Init(imagestorePath);

                            if (currStore.GetAllKeys().Contains(imgClause.Image))
                            {
                                store = currStore;
                                break;
                            }
                        }
                    }
                }
            }

            return store;
        }

        private TestElementImageStore InitImageStore(string testPath)
        {
            // For example, Tests/Login.tstest becomes Tests/Login.imgstore in the same folder.
            string imageStorePath = Path.ChangeExtension(testPath, "imgstore");

            var store = new TestElementImageStore(null);
            store.Init(imageStorePath);

            return store;
        }

        private void OnToolTipClosed(object sender, RoutedEventArgs e)
        {
            if (ViewModel != null)
            {
                ViewModel.ToolTipImage =null;
            }
        }
    }
}
