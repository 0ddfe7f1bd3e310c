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
        private ElementsExplorer elementsExplorer;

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
                    elementsExplorer = new ElementsExplorer();
                    var model = new ElementsExplorerViewModel();
                    elementsExplorer.SetDataContext(model);
                    if (UIProject != null)
                        UIProject.ElementsExplorer = elementsExplorer;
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
                return elementsExplorer;
            }
        }
    }
}
