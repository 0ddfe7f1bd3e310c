/*
 * A command-handling view that is initialized with a StandaloneHost, reports whether that has
 * happened, and is told when it is left.
 */
using ArtOfTest.Common.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    internal interface IStandaloneView : ICommandHandler
    {
        void Initialize(StandaloneHost host);
        void LeavingView();
        bool IsHostInitialized { get; }
    }
}
