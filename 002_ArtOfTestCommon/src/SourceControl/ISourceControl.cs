using System;

namespace ArtOfTest.Common.SourceControl
{
    /// <summary>
    /// Interface for the source control plugins 
    /// </summary>
    interface ISourceControl : IDisposable
    {
        /// <summary>
        /// Gets a value indicating whether the plugin is connected to its server.
        /// </summary>
        bool IsConnected { get; }
    }

}
