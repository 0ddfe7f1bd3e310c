/*
 * Runs a test list as a Task, signals start and completion through callbacks, and can be aborted
 * and disposed.
 */
using System;
using System.Threading.Tasks;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;

namespace ArtOfTest.WebAii.Design.Execution.LocalExecution.Interfaces
{
    public interface ITestListRunner : IDisposable
    {
        void Abort();

        Task ExecuteTestList(TestListNode testListNode, Action runStarted, Action<bool> runCompleted );
    }
}
