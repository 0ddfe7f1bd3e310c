using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ArtOfTest.Common;
using ArtOfTest.Common.Design;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.ProjectModel;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.CodeGeneration;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.Extensibility;
using ArtOfTest.WebAii.Design.ProjectModel;
using ArtOfTest.WebAii.Design.UI;
using ArtOfTest.WebAii.Design.UI.RecordingSurface;
using Telerik.Windows.Controls;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The IDE's package for WPF tests. The host (and the WPF remote recorder) loads it from
    /// Packages\Telerik.TestStudio.Wpf.dll (the first type that implements ITestStudioPkg, made by its parameterless
    /// constructor) and keeps it under TestType.Wpf, with the WPF recorder it creates under the same key; the record view
    /// gets its ribbon tab, its controller and its "Record new" button, the older IDE's editor (IVSPkg) the test explorer's
    /// container and the developer tool bar, and a recorder connected to a WPF application the WPF recording surface's
    /// manager.
    /// </summary>
    internal partial class WpfPkg : TestStudioPkgBase, IVSPkg
    {
        public override string Name { get { return "WPF Test"; } }

        public override string Description { get { return "Records and runs a test against a WPF desktop application."; } }

        public override string PackageName { get { return "Wpf"; } }

        /// <summary>
        /// The WPF package comes after the web package among the test types.
        /// </summary>
        public override int Order { get { return 1; } }

        public override TestType TestType { get { return TestType.Wpf; } }

        public override TechnologyType TechnologyType { get { return TechnologyType.Wpf; } }

        /// <summary>
        /// The WPF recording's ribbon commands (Commands), each made once.
        /// </summary>
        public override List<ICommand> Commands
        {
            get
            {
                return Enum.GetValues(typeof(Wpf.Commands.CommandId)).Cast<Wpf.Commands.CommandId>()
                    .Select(id => (ICommand)Wpf.Commands.EnsureCommand(id)).ToList();
            }
        }

        public override void HandleCommand(object sender, ExecutedRoutedEventArgs e)
        {
            RouteCommand(e.Command, e.Parameter);
        }

        /// <summary>
        /// The recorder's commands act on the active test's application (WpfPkg.Recorder.cs), the others on the record
        /// view's test through its controller.
        /// </summary>
        private void RouteCommand(ICommand command, object parameter)
        {
            if (!HandleRecorderCommand(command, parameter))
                OnCommand(command, parameter);
        }

        /// <summary>
        /// Runs the record view's test (the arguments name a browser for web tests; a WPF test runs in its application).
        /// </summary>
        public override void ExecuteTestInContext(params string[] args)
        {
            RouteCommand(Wpf.Commands.QuickExecutionExecute, null);
        }

        /// <summary>
        /// Starts the recorder on the active test's application.
        /// </summary>
        public override void LaunchRecorder(params string[] args)
        {
            RouteCommand(Wpf.Commands.RecordingLaunchRecorder, null);
        }

        /// <summary>
        /// A new WPF recorder of the host (the applications it launches or connects to), which the host keeps in the
        /// orchestrator under TestType.Wpf.
        /// </summary>
        public override IRecorderWindowManager CreateRecorderWindowManager(IUIProject host)
        {
            return new WpfRecorderWindowManager();
        }

        /// <summary>
        /// The WPF recording surface's manager of a recorder host (the recorder connected to a WPF application).
        /// </summary>
        public override object CreateRecordingSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings)
        {
            return new WpfRecordingSurfaceManager(type, host, userSettings);
        }

        /// <summary>
        /// The older IDE's editor of a WPF test (012's editor control) shows the test's steps in the test explorer's
        /// container.
        /// </summary>
        public ITestViewerContainer CreateTestViewerContainer()
        {
            return new TestViewerContainer();
        }

        /// <summary>
        /// The developer tool bar of the older IDE's editor, bound to the editor and the test it edits.
        /// </summary>
        public IDevToolbar CreateDevToolbar(ITestEditorControl testEditorControl, IWebAiiTest webAiiTest)
        {
            IDevToolbar toolbar = new Toolbar();
            toolbar.Register(testEditorControl, webAiiTest);
            return toolbar;
        }
    }
}
