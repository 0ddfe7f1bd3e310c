/*
 * Lists the subtypes a remote object can carry; JSON conversion goes through
 * FlexibleStringEnumConverter, which receives Other as its argument.
 */
using Newtonsoft.Json;
using PuppeteerSharp.Helpers.Json;

namespace PuppeteerSharp.Messaging
{
    [JsonConverter(typeof(FlexibleStringEnumConverter), RemoteObjectSubtype.Other)]
    public enum RemoteObjectSubtype
    {
        /// <summary>
        /// Other is declared first, so it has value 0 and is also default(RemoteObjectSubtype).
        /// </summary>
        Other,
        Array,
        Null,
        Node,
        Regexp,
        Date,
        Map,
        Set,
        Weakmap,
        Weakset,
        Iterator,
        Generator,
        Error,
        Proxy,
        Promise,
        Typedarray,
        Arraybuffer,
        Dataview
    }
}
