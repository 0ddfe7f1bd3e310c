/*
 * Service exception reporting that a source control server could not be reached. The URI travels
 * inside an HttpError under the key "Unreachable Uri": ErrorDictionary writes it there, and the
 * HttpError constructor reads it back.
 */
using System;
using System.Web.Http;
using Telerik.TestStudio.Shared.Communication.Exceptions;
using Telerik.TestStudio.Shared.Communication.Exceptions.Enums;

namespace Telerik.TestStudio.Services.Common.Exceptions
{
    public class SourceControlNotReachableException : ServiceExecutionException
    {
        public SourceControlNotReachableException()
        {
        }

        public SourceControlNotReachableException(Uri sourceControlUri)
        {
            SourceControlServerUri = sourceControlUri;
        }

		public SourceControlNotReachableException(HttpError httpError)
		{
			// This throws if the key is missing, if its value is null, or if the value is not a
			// valid absolute URI.
			SourceControlServerUri = new Uri(httpError["Unreachable Uri"].ToString());
		}

		public Uri SourceControlServerUri { get; set; }

        public override HttpCustomStatusCode StatusCode => HttpCustomStatusCode.SourceControlNotReachable;

        public override string Message => $"Unable to reach source control server at: {SourceControlServerUri}";

        public override HttpError ErrorDictionary
        {
            get
            {
                // The true argument puts the exception's details into the error, beside the URI
                // added next.
                var e = new HttpError(this, true);
                e.Add("Unreachable Uri", SourceControlServerUri);
                return e;
            }
        }
    }
}
