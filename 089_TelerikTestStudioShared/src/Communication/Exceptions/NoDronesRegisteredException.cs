using System.Web.Http;
using Telerik.TestStudio.Shared.Communication.Exceptions.Enums;

namespace Telerik.TestStudio.Shared.Communication.Exceptions
{
    public class NoDronesRegisteredException : ServiceExecutionException
    {
        public NoDronesRegisteredException()
            : base("No test machines are registered with the execution manager.")
        {
        }

        public NoDronesRegisteredException(HttpError httpError)
            : base(httpError)
        {
        }

        public override HttpCustomStatusCode StatusCode => HttpCustomStatusCode.NoDronesRegistered;
    }
}
