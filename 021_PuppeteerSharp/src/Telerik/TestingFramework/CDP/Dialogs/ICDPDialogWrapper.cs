/*
 * Contract exposing a dialog's type, with asynchronous accept (taking a string argument) and
 * dismiss operations.
 */
using ArtOfTest.WebAii.Core;
using System.Threading.Tasks;

namespace Telerik.TestingFramework.CDP.Dialogs
{
    internal interface ICDPDialogWrapper
    {
        CDPDialogType DialogType { get; }

        Task AcceptAsync(string specialData);
        Task DismissAsync();
    }
}
