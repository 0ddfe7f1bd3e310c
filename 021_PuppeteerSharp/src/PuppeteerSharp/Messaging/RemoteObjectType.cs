/*
 * Lists remote object types; the JSON converter receives Other, which, declared first with value
 * 0, is also this enum's default value.
 */
using Newtonsoft.Json;
using PuppeteerSharp.Helpers.Json;

namespace PuppeteerSharp.Messaging
{
    [JsonConverter(typeof(FlexibleStringEnumConverter), RemoteObjectType.Other)]
    public enum RemoteObjectType
    {
        Other,
        Object,
        Function,
        Undefined,
        String,
        Number,
        Boolean,
        Symbol,
        Bigint
    }
}
