/*
 * Plugs the step-result proxy into the shared list converter: each array element becomes an empty
 * proxy that holds the element's JSON, and no extra properties are copied.
 */
using ArtOfTest.WebAii.Design.Execution.ProxyClasses;
using Newtonsoft.Json.Linq;

namespace ArtOfTest.WebAii.Design.Execution.Converters
{
    class ProxyAutomationStepResultConverter : ProxyListConverterBase<ProxyAutomationStepResult, AutomationStepResult>
    {
        protected override ProxyAutomationStepResult GetProxyClass()
        {
            return new ProxyAutomationStepResult();
        }

        protected override void SetAdditionalProperties(ProxyAutomationStepResult proxy, JToken valueNode)
        {
        }
    }
}
