/*
 * Adapts Json.NET contract resolution so that a Web API media type formatter's required-member
 * selector decides each property's Required setting. CreateProperty builds the default property
 * and then adjusts it in ConfigureProperty.
 */
using System.Net.Http.Formatting;
using System.Reflection;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace Telerik.TestStudio.Shared.Serialization
{
    public class TelerikJsonContractResolver : DefaultContractResolver
    {
        private readonly MediaTypeFormatter _formatter;

        public TelerikJsonContractResolver(MediaTypeFormatter formatter)
        {
            _formatter = formatter;
            // With this false, Json.NET honours [Serializable] and serializes the fields of such
            // types rather than their properties.
            IgnoreSerializableAttribute = false;
        }

        private void ConfigureProperty(MemberInfo member, JsonProperty property)
        {
            // When the formatter has no selector, every property gets Required.Default.
            if (_formatter.RequiredMemberSelector != null && _formatter.RequiredMemberSelector.IsRequiredMember(member))
            {
                // A required member must appear in the JSON but may be null, and it is written out
                // even when null or default.
                property.Required = Required.AllowNull;
                property.DefaultValueHandling = DefaultValueHandling.Include;
                property.NullValueHandling = NullValueHandling.Include;
            }
            else
            {
                property.Required = Required.Default;
            }
        }

        protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization memberSerialization)
        {
            var property = base.CreateProperty(member, memberSerialization);
            ConfigureProperty(member, property);
            return property;
        }
    }
}
