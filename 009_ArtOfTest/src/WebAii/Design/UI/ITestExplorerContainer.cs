/*
 * Hosts a test explorer view, is configured for a test, supplies quick-run settings, and reacts to
 * project-closed and test-selected events.
 */
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.UI
{
    
    public interface ITestExplorerContainer
    {
        ITestExplorerView TestExplorerView { get; }
        void ConfigureContainerForTest(Test test);
        QuickExecutionInfo GetQuickExecutionInfo();
        void ProjectClosed(ProjectClosedEventArg e);
        void TestSelected(TestEventArg e);
    }
}
