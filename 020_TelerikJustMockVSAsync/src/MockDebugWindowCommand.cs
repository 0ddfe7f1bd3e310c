/*
 * Registers a menu command, identified by CommandSet and CommandId, that opens the MockDebugWindow
 * tool window. InitializeAsync must run first: it moves to the UI thread, gets the
 * OleMenuCommandService and builds the single Instance, whose constructor adds the command.
 * Execute then finds or creates window instance 0 and shows its frame.
 */
namespace Telerik.JustMock.VS.Async 
{
    using System;
    using System.ComponentModel.Design;
    using System.Threading.Tasks;
    using Microsoft.VisualStudio;
    using Microsoft.VisualStudio.Shell;
    using Microsoft.VisualStudio.Shell.Interop;

    internal sealed class MockDebugWindowCommand
    {
        public const int CommandId = 0x1041;
        public static readonly Guid CommandSet = new Guid("57262370-9594-49f1-9119-36c4f9984206");

        private readonly AsyncPackage package;

        private MockDebugWindowCommand(AsyncPackage package, OleMenuCommandService commandService)
        {
            this.package = package ?? throw new ArgumentNullException("package");
            // GetServiceAsync is cast with 'as', so a service that is not an OleMenuCommandService
            // also ends up as this ArgumentNullException.
            commandService = commandService ?? throw new ArgumentNullException(nameof(commandService));

            var menuCommandID = new CommandID(CommandSet, CommandId);
            var menuItem = new MenuCommand(this.Execute, menuCommandID);
            commandService.AddCommand(menuItem);
        }

        public static MockDebugWindowCommand Instance { get; private set; }

        public static async Task InitializeAsync(AsyncPackage package)
        {
            // The command service is used on the main thread. The switch is cancelled if the
            // package is disposed.
            await ThreadHelper.JoinableTaskFactory.SwitchToMainThreadAsync(package.DisposalToken);

            var commandService = await package.GetServiceAsync((typeof(IMenuCommandService))) as OleMenuCommandService;
            Instance = new MockDebugWindowCommand(package, commandService);
        }

        private void Execute(object sender, EventArgs e)
        {
            ThreadHelper.ThrowIfNotOnUIThread();

            // Passing true creates the window when it does not exist yet, and id 0 reuses the same
            // single instance on every call.
            var window = this.package.FindToolWindow(typeof(MockDebugWindow), 0, true);
            if ((null == window) || (null == window.Frame))
            {
                throw new NotSupportedException("Cannot create tool window");
            }

            IVsWindowFrame windowFrame = (IVsWindowFrame)window.Frame;
            windowFrame.SetProperty((int)__VSFPROPID.VSFPROPID_GuidPersistenceSlot, typeof(MockDebugWindow).GUID.ToString());
            // Show returns an HRESULT; a failure code becomes an exception here.
            ErrorHandler.ThrowOnFailure(windowFrame.Show());
        }
    }
}
