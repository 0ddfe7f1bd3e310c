/*
 * Reads test result lists as proxies and also copies the outcome and the executing step count out
 * of each element's "__value" object.
 */
using ArtOfTest.Common.Design;
using ArtOfTest.WebAii.Design.Execution.ProxyClasses;
using Newtonsoft.Json.Linq;

namespace ArtOfTest.WebAii.Design.Execution.Converters
{
    class ProxyTestResultConverter : ProxyListConverterBase<ProxyTestResult, TestResult>
    {
        protected override ProxyTestResult GetProxyClass()
        {
            return new ProxyTestResult();
        }

        protected override void SetAdditionalProperties(ProxyTestResult proxy, JToken valueNode)
        {
            // Enum.ToObject converts the stored integer without checking that it is a defined
            // ResultType member.
            proxy.Result = (ResultType)System.Enum.ToObject(typeof(ResultType), valueNode["Result"].Value<int>());
            proxy.ExecutingTestStepCount = valueNode["ExecutingTestStepCount"].Value<int>();
        }
    }
}
