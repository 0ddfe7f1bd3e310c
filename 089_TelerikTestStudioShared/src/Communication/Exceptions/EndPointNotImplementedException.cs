using System.Web.Http;
using Telerik.TestStudio.Shared.Communication.Exceptions.Enums;

namespace Telerik.TestStudio.Shared.Communication.Exceptions
{
    public class EndPointNotImplementedException : ServiceExecutionException
    {
        public EndPointNotImplementedException()
            : base("The service does not implement this end point.")
        {
        }

        public EndPointNotImplementedException(HttpError httpError)
            : base(httpError)
        {
        }

        public override HttpCustomStatusCode StatusCode => HttpCustomStatusCode.EndPointNotImplemented;
    }
}
