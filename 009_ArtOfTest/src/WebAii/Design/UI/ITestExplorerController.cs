/*
 * Drives a test's step explorer. It routes commands through CanExecute and ExecuteCommand, is
 * bound to a container, and tracks the current test and item. It also edits step lists and signals
 * execution changes through IsInExecutionChanged.
 */
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Design.ProjectModel;
using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    
    public interface ITestExplorerController
    {
        Test CurrentTest { get; }

        DebuggerOptions DebuggerOptions { get; }

        bool CanExecute(ICommand command, object args);
        void ExecuteCommand(ICommand command, object args);

        void RegisterContainer(ITestExplorerContainer container);

        void ClearCutItems();
        object RetrieveCommandResponse();

        object GetCurrentItem();

        bool ShouldSkipSetCurrent { get; set; }

        event Action<bool> IsInExecutionChanged;

        void RemoveStep(object step);
        /// <summary>
        /// Takes a step and returns a list, both typed only as object.
        /// </summary>
        IList<object> GetStepList(object step);

        void UpdateStepsFunctions();
    }

}
