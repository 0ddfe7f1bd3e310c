using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.EventArguments;
using ArtOfTest.WebAii.Design.UI;

namespace Telerik.TestStudio.Wpf
{
    /// <summary>
    /// The WPF package's record view: its ribbon tab (also the test explorer's container of the view) and its ribbon
    /// commands (the WPF recording surface's manager is in WpfPkg.RecordingSurface.cs).
    /// </summary>
    internal partial class WpfPkg
    {
        private RibbonTabWrapper _ribbonTabWrapper;

        partial void BuildRecordView(IRecordView recordView)
        {
            _ribbonTabWrapper = new RibbonTabWrapper();
            _recordRibbonTab = _ribbonTabWrapper.RibbonTab;
            _helpButton = _ribbonTabWrapper.HelpButton;
        }

        partial void AddCommands(List<ICommand> commands)
        {
            commands.AddRange(Enum.GetValues(typeof(Wpf.Commands.CommandId)).Cast<Wpf.Commands.CommandId>()
                .Select(id => (ICommand)Wpf.Commands.EnsureCommand(id)));
        }

        partial void OnProjectClosed(ProjectClosedEventArg e)
        {
            if (_ribbonTabWrapper != null)
                _ribbonTabWrapper.ProjectClosed(e);
        }

        partial void OnTestSelected(TestEventArg e)
        {
            if (_ribbonTabWrapper != null)
                _ribbonTabWrapper.TestSelected(e);
        }
    }
}
