using System;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.ProjectModel.Providers;
using Autofac;
using Telerik.TestStudio.Interfaces;

namespace ArtOfTest.WebAii.Design.Execution
{
    /// <summary>
    /// Event handler delegate for running a test.
    /// </summary>
    internal delegate void TestRunDelegate(RemoteRunner sender, RunTestArgs testArgs);

    /// <summary>
    /// The Execute command a runner controller sends to a remote runner: the test run to perform.
    /// </summary>
    [Serializable]
    internal class RunTestArgs : RemoteRunnerCommand
    {
        public RunTestArgs(ExecuteTestCommand command)
            : base(RemoteCommands.Execute)
        {
            TestCommand = command;
        }

        public ExecuteTestCommand TestCommand { get; private set; }
    }
}
