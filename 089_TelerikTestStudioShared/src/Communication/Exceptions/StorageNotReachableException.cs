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
        }

        public override HttpCustomStatusCode StatusCode => HttpCustomStatusCode.StorageNotReachable;
    }
}
