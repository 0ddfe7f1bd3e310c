using System;
using System.Web.Http;
using Telerik.TestStudio.Shared.Communication.Exceptions.Enums;

namespace Telerik.TestStudio.Shared.Communication.Exceptions
{
    /// <summary>
    /// An error a service reports with its own status code. The service sends ErrorDictionary as
    /// the response body; the client rebuilds the exception from it through the constructor that
    /// takes an HttpError.
    /// </summary>
    public abstract class ServiceExecutionException : Exception
    {
        protected ServiceExecutionException()
        {
        }

        protected ServiceExecutionException(string message)
            : base(message)
        {
        }

        protected ServiceExecutionException(HttpError httpError)
            : base(httpError?.Message)
        {
        }

        public abstract HttpCustomStatusCode StatusCode { get; }

        public virtual HttpError ErrorDictionary
        {
            get { return new HttpError(this, true); }
        }
    }
}
