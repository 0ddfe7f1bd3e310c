namespace Telerik.TestStudio.Shared.Communication.Interfaces
{
    using System;
    using System.Net.Http;
    using System.Threading.Tasks;

    /// <summary>
    /// Maps HTTP status codes to .NET exceptions
    /// </summary>
    public interface IStatusCodeToExceptionMapper
    {
        /// <summary>
        /// Returns the exception instead of throwing it, so the caller decides whether to throw.
        /// The result is a task, which lets the mapper read the response asynchronously.
        /// </summary>
        Task<Exception> GetExceptionFromResponse(HttpResponseMessage response);
    }
}
