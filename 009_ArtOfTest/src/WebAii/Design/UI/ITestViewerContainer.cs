/*
 * Initialized with a test, it keeps a selected tab index, raises TestChanged, exposes its explorer
 * container, and is shut down by ShutDown.
 */
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.ProjectModel;
using System;


namespace ArtOfTest.WebAii.Design.UI
{
    public interface ITestViewerContainer
    {
        event EventHandler TestChanged;
        void Initialize(Test test);
        int SelectedTabIndex { get; set; }
        ITestExplorerContainer TestExplorerContainer { get; }
        void ShutDown();
    }
}
