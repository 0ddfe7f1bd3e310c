/*
 * Plugs the data-iteration proxy into the shared list converter: each array element becomes an
 * empty proxy that holds the element's JSON, and no extra properties are copied.
 */
using ArtOfTest.WebAii.Design.Execution.ProxyClasses;
using Newtonsoft.Json.Linq;

namespace ArtOfTest.WebAii.Design.Execution.Converters
{
    class ProxyDataIterationResultConverter : ProxyListConverterBase<ProxyDataIterationResult, DataIterationResult>
    {
        protected override ProxyDataIterationResult GetProxyClass()
        {
            return new ProxyDataIterationResult();
        }

        protected override void SetAdditionalProperties(ProxyDataIterationResult proxy, JToken valueNode)
        { 
        }
    }

}
