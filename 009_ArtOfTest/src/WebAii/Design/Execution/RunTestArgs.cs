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
}
