using System;
using System.IO;
using ArtOfTest.WebAii.Core;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace ArtOfTest.WebAii.Design.Execution.ApiTestingExecution
{
    /// <summary>
    /// Reads the standard output of the API test runner (started with --verbose-variables) line by
    /// line: every line goes to the run's log; a line that is a JSON object with "type"
    /// "setVariable" (with "name" and "value") or "error" (with "message") is also raised as
    /// ReadSetVariableMessage or ReadErrorMessage.
    /// </summary>
    public class ConsoleResultReader
    {
        private readonly Log log;

        public ConsoleResultReader(Log log)
        {
            this.log = log;
        }

        public event EventHandler<ReadMessageEventArgs> ReadSetVariableMessage;

        public event EventHandler<ReadMessageEventArgs> ReadErrorMessage;

        /// <summary>
        /// Reads the output until it ends.
        /// </summary>
        public void Read(TextReader output)
        {
            string line;
            while ((line = output.ReadLine()) != null)
            {
                Console.WriteLine(line);
                log?.WriteLine(line);
                ReadLine(line);
            }
        }

        private void ReadLine(string line)
        {
            string text = line.Trim();
            if (!text.StartsWith("{") || !text.EndsWith("}"))
            {
                return;
            }

            JObject message;
            try
            {
                message = JObject.Parse(text);
            }
            catch (JsonException)
            {
                return;
            }

            string type = (string)message.GetValue("type", StringComparison.OrdinalIgnoreCase);
            if (string.Equals(type, "setVariable", StringComparison.OrdinalIgnoreCase))
            {
                JToken value = message.GetValue("value", StringComparison.OrdinalIgnoreCase);
                object variableValue = value == null || value.Type == JTokenType.Null ? null
                    : value is JValue ? ((JValue)value).Value : value.ToString(Formatting.None);
                ReadSetVariableMessage?.Invoke(this, new ReadMessageEventArgs(message,
                    (string)message.GetValue("name", StringComparison.OrdinalIgnoreCase), variableValue));
            }
            else if (string.Equals(type, "error", StringComparison.OrdinalIgnoreCase))
            {
                ReadErrorMessage?.Invoke(this, new ReadMessageEventArgs(
                    (string)message.GetValue("message", StringComparison.OrdinalIgnoreCase) ?? text, null, null));
            }
        }
    }
}
