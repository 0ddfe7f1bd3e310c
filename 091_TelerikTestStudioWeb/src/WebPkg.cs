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

namespace Telerik.TestStudio.Web
{
    /// <summary>
    /// The IDE's package for web tests. The host loads it from Packages\Telerik.TestStudio.Web.dll (the first type that
    /// implements ITestStudioPkg, made by its parameterless constructor) and keeps it under TestType.Web; the record
    /// view gets its ribbon tab, its "Record new" button and, through RecordViewController, the steps, storyboard and
    /// data views of the web test it shows.
    /// </summary>
    internal partial class WebPkg : TestStudioPkgBase, IVSPkg
    {
        public override string Name { get { return "Web Test"; } }

        public override string Description { get { return "Records and runs a test against a web application in a browser (HTML, AJAX and Silverlight)."; } }

        public override string PackageName { get { return "Web"; } }

        /// <summary>
        /// The web package comes first among the test types.
        /// </summary>
        public override int Order { get { return 0; } }

        public override TestType TestType { get { return TestType.Web; } }

        public override TechnologyType TechnologyType { get { return TechnologyType.Html; } }

        /// <summary>
        /// The web recording's ribbon commands (Commands), each made once.
        /// </summary>
        public override List<ICommand> Commands
        {
            get
            {
                return Enum.GetValues(typeof(Web.Commands.CommandId)).Cast<Web.Commands.CommandId>()
                    .Select(id => (ICommand)Web.Commands.EnsureCommand(id)).ToList();
            }
        }

        /// <summary>
        /// Runs the record view's test, with the debugger unless the first argument says "nodebug".
        /// </summary>
        public override void ExecuteTestInContext(params string[] args)
        {
            bool noDebugger = args != null && args.Length > 0 && string.Equals(args[0], "nodebug", StringComparison.OrdinalIgnoreCase);
            OnCommand(noDebugger ? Web.Commands.QuickExecutionExecuteNoDebugger : Web.Commands.QuickExecutionExecute, null);
        }

        /// <summary>
        /// Starts the recorder on the record view's test (a browser, or the Silverlight application).
        /// </summary>
        public override void LaunchRecorder(params string[] args)
        {
            OnCommand(Web.Commands.RecordingLaunchRecorder, null);
        }

        /// <summary>
        /// The host's web recorder (the browsers it launches or connects to): StandaloneHost.Startup keeps it in the
        /// orchestrator's Recorders under TestType.Web.
        /// </summary>
        public override IRecorderWindowManager CreateRecorderWindowManager(IUIProject host)
        {
            return new RecorderWindowManager(host);
        }

        /// <summary>
        /// The web recording surface's manager of a recorder host (the browser's recorder window).
        /// </summary>
        public override object CreateRecordingSurfaceManager(RecordingSurfaceType type, IHtmlRecorderHost host, UserSettings userSettings)
        {
            return new WebRecordingSurfaceManager(type, host, userSettings);
        }

        /// <summary>
        /// The older IDE's editor of a web test (012's editor control) shows the test in these WinForms tabs: steps,
        /// storyboard and data.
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
