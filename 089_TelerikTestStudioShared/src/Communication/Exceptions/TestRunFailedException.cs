using System.Web.Http;
using Telerik.TestStudio.Shared.Communication.Exceptions.Enums;

namespace Telerik.TestStudio.Shared.Communication.Exceptions
{
    public class TestRunFailedException : ServiceExecutionException
    {
        public TestRunFailedException()
            : base("The test run failed.")
        {
        }

        public TestRunFailedException(HttpError httpError)
            : base(httpError)
        {
        }

        public override HttpCustomStatusCode StatusCode => HttpCustomStatusCode.TestRunFailed;
    }
}
