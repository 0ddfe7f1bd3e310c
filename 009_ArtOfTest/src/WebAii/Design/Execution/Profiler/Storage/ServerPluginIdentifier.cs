using Newtonsoft.Json;

namespace ArtOfTest.WebAii.Design.Execution.Profiler.Storage
{
    /// <summary>
    /// Class containing information to identify specific server type and server profiler plug-in.
    /// </summary>
    [JsonObject(MemberSerialization = MemberSerialization.OptIn)]
    public class ServerPluginIdentifier
    {
        /// <summary>
        /// Which character will be used in file path segment.
        /// </summary>
        private const char Separator = '|';
        
        /// <summary>
        /// Constructor
        /// </summary>
        public ServerPluginIdentifier() { }

        /// <summary>
        /// Constructs the server plugin identifier object from given string.
        /// 
        /// NOTE: If server or plugin contain "|" character, this constructor will not parse the identifier correctly.
        /// </summary>
        /// <param name="identifier">Identifier in format of: "ServerName|Plugin"</param>
        public ServerPluginIdentifier(string identifier)
        {
            // Split keeps every segment, so a name holding the separator pushes text into the
            // wrong property, and input without it leaves only one part and indexing the second
            // throws IndexOutOfRangeException.
            var parts = identifier.Split(Separator);

            ServerName = parts[0];
            PluginType = parts[1];
        }

        /// <summary>
        /// Name of the server
        /// </summary>
        [JsonProperty]
        public string ServerName { get; set; }

        /// <summary>
        /// Name of the plugin.
        /// </summary>
        [JsonProperty]
        public string PluginType { get; set; }

        /// <summary>
        /// Returns string identifying the plug-in for this server.
        /// </summary>
        /// <returns>String representing this object.</returns>
        public override string ToString()
        {
            // Joins with the same separator the string constructor splits on, so "Web01" and "IIS"
            // give "Web01|IIS", which parses back to the same pair.
            return ServerName + Separator + PluginType;
        }
    }
}
