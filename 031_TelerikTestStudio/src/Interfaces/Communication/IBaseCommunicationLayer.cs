using Telerik.TestStudio.Shared.Communication.Transports;
using System;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;

namespace Telerik.TestStudio.Interfaces.Communication
{
    /// <summary>
    /// This is the interface representing the basic communications that all plugins can expect
    /// to have with the server process that they were loaded into. It is also the base interface
    /// that all plugin communication layers should inherit from so that we get uniform base
    /// methods.
    /// </summary>
    [
    SuppressMessageAttribute( "Telerik.Documentation", "TDOC0001:DocumentMustHaveSourceReferenceOrDerivedFromType", Justification = "Telerik.Documentation is broken." ),
    ]
    public interface IBaseCommunicationLayer
    {
        /// <summary>
        /// Lets a plugin check the server version before using newer calls.
        /// </summary>
        Task<IServiceVersion> GetVersion();

        /// <summary>
        /// Gets the connection uri that was used to load page
        /// </summary>
        Uri Uri { get; }

        /// <summary>
        /// Validate Service Uri
        /// </summary>
        /// <param name="uri">resource uri</param>
        /// <param name="error">error description message</param>
        /// <returns>true if valid</returns>
        bool ValidateUri(Uri uri, out string error);

        /// <summary>
        /// Pings the remote process. For use to determine if the remote process is still alive.
        /// </summary>
        Task<string> Ping();

        /// <summary>
        /// Asks for to exit from inside our process.
        /// </summary>
        Task<bool> ExitProcess();

        Task<bool> LogEnabled();

        /// <summary>
        /// Nullable; null means no size is available.
        /// </summary>
        Task<long?> LogSize();

        Task ClearLog();

        Task EnableLog();

        Task DisableLog();
        /// <summary>
        /// Name of a copy of the log file, so it can be read while the original is in use.
        /// </summary>
        Task<string> GetShadowCopiedLogFileName();
    }
}
