using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace Telerik.TestStudio
{
    /// <summary>
    /// Views handle commands and receive the standalone host through Initialize.
    /// </summary>
    internal interface IStandaloneView: ICommandHandler
    {
        /// <summary>
        /// Initialize View by passing the Standalone Host.
        /// </summary>
        void Initialize(StandaloneHost host);
    }
}
