using System.Net.Http.Formatting;

namespace Telerik.TestStudio.Shared.Serialization
{
    /// <summary>
    /// JSON formatter whose settings resolve contracts with TelerikJsonContractResolver, so the
    /// formatter's required-member rules decide what Json.NET requires.
    /// </summary>
    public class TelerikJsonMediaTypeFormatter : JsonMediaTypeFormatter
    {
        public TelerikJsonMediaTypeFormatter()
        {
            SerializerSettings.ContractResolver = new TelerikJsonContractResolver(this);
        }
    }
}
