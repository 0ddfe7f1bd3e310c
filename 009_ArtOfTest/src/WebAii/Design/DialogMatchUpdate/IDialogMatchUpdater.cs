using System.Threading.Tasks;
using ArtOfTest.WebAii.Core;
using ArtOfTest.WebAii.Design.Execution;

namespace ArtOfTest.WebAii.Design.DialogMatchUpdate
{
    /// <summary>
    /// Contract for updating the dialog match assembly.
    /// </summary>
    public interface IDialogMatchUpdater
    {
        /// <summary>
        /// Check for available new dialog match assemblies.
        /// </summary>
        /// <returns></returns>
        Task<bool> IsNewDialogMatchAssemblyAvailableAsync();

        /// <summary>
        /// Update the current dialog match assembly.
        /// </summary>
        /// <returns>True if the update was successful.</returns>
        Task<bool> UpdateCurrentDialogMatchAssemblyAsync();

        /// <summary>
        /// Remove the backup of the previous version of the dialog match assembly.
        /// </summary>
        /// <returns></returns>
        Task CleanUpDialogMatchAssemblyBackUpAsync();

        /// <summary>
        /// Determines if the update requires product restart.
        /// Should be used only right after a <see cref="IDialogMatchUpdater.UpdateCurrentDialogMatchAssemblyAsync"/> call.
        /// </summary>
        Task<bool> IsProductRestartRequiredAsync();
    }
}
