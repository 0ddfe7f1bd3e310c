using System.Web.Http;
using Telerik.TestStudio.Shared.Communication.Exceptions.Enums;

namespace Telerik.TestStudio.Shared.Communication.Exceptions
{
    public class StorageNotReachableException : ServiceExecutionException
    {
        public StorageNotReachableException()
            : base("The storage service could not be reached.")
        {
        }

        public StorageNotReachableException(HttpError httpError)
            : base(httpError)
        {
            object storageUri;
            if (httpError != null && httpError.TryGetValue(StorageUriKey, out storageUri) && storageUri != null)
            {
                StorageUri = storageUri.ToString();
            }
        }

        private const string StorageUriKey = "StorageUri";

        /// <summary>
        /// The storage the service could not reach, when the service names it (sent with the error).
        /// </summary>
        public string StorageUri { get; set; }

        public override HttpError ErrorDictionary
        {
            get
            {
                HttpError error = base.ErrorDictionary;
                if (StorageUri != null)
                {
                    error[StorageUriKey] = StorageUri;
                }
                return error;
            }
        }

        public override HttpCustomStatusCode StatusCode => HttpCustomStatusCode.StorageNotReachable;
    }
}
