namespace PuppeteerSharp.Messaging
{
    using Newtonsoft.Json;
    using System.Runtime.Serialization;
    using Newtonsoft.Json.Converters;

    /// <summary>
    /// Mouse event type.
    /// </summary>
    [JsonConverter(typeof(StringEnumConverter))]
    enum MouseEventType
    {
        /// <summary>
        /// Mouse moved
        /// </summary>
        [EnumMember(Value = "mouseMoved")]
        MouseMoved,

        /// <summary>
        /// Left mouse button press
        /// </summary>
        [EnumMember(Value = "mousePressed")]
        MousePressed,

        /// <summary>
        /// Left mouse button release
        /// </summary>
        [EnumMember(Value = "mouseReleased")]
        MouseReleased,

        /// <summary>
        /// Fires when the mouse wheel is rolled
        /// </summary>
        [EnumMember(Value = "mouseWheel")]
        MouseWheel,
    }
}
