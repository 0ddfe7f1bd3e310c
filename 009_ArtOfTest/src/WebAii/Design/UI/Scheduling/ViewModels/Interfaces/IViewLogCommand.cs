using System.Windows.Input;

namespace ArtOfTest.WebAii.Design.UI.Scheduling.ViewModels.Interfaces
{
    /// <summary>
    /// The command that opens an execution server's log (ViewLogCommand), as the scheduling views' container resolves it.
    /// </summary>
    public interface IViewLogCommand : ICommand
    {
    }
}
