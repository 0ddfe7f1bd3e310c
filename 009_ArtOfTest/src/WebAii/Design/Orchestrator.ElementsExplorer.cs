using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.ElementExplorer.Models;

namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The host's element explorer (the view the record view shows).
    /// </summary>
    public partial class Orchestrator
    {
        // Kept as its interface: a field of a WPF control's type is loaded with the host, and WPF does not load where
        // the host runs without it (the tests under Mono).
        private IElementsExplorer elementsExplorer;

        /// <summary>
        /// The element explorer the host shows (078's record view puts it in its elements pane; it is the host's
        /// ElementsExplorer too, where the find element dialog reads the selected element), made on first use. Its model
        /// shows the elements tree of the project the standalone host opens: emptied as the project's elements start to
        /// load, given the tree's root as it is loaded, its rows built when the load completes, and emptied when the
        /// project closes.
        /// </summary>
        public ElementsExplorer ElementsExplorer
        {
            get
            {
                if (elementsExplorer == null)
                {
                    var explorer = new ElementsExplorer();
                    var model = new ElementsExplorerViewModel();
                    explorer.SetDataContext(model);
                    elementsExplorer = explorer;
                    if (UIProject != null)
                        UIProject.ElementsExplorer = explorer;
                    var host = UIProject as StandaloneHost;
                    if (host != null)
                    {
                        host.BeforeLightProjectLoad += () =>
                        {
                            var manager = Autofac.ResolutionExtensions.Resolve<ProjectDataManager>(host.ScopedContainer);
                            model.Initialize(host);
                            manager.Elements.BeforeElementsLoad += model.CleanUp;
                            manager.Elements.ElementLoaded += model.AddElementsRoot;
                            manager.Elements.ElementsLoaded += model.SyncNodes;
                        };
                        host.ProjectClosed += (sender, e) => model.CleanUp();
                    }
                }
                return (ElementsExplorer)elementsExplorer;
            }
        }
    }
}
