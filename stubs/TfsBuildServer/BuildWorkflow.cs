// Stands in for Microsoft.TeamFoundation.Build.Workflow of the team server client. Process
// parameters are written one "key=value" line each (the real client writes XAML).
using System;
using System.Collections.Generic;
using System.Text;

namespace Microsoft.TeamFoundation.Build.Workflow
{
    public static class WorkflowHelpers
    {
        public static IDictionary<string, object> DeserializeProcessParameters(string processParameters)
        {
            var parameters = new Dictionary<string, object>();
            foreach (string line in (processParameters ?? string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                int separator = line.IndexOf('=');
                parameters[line.Substring(0, separator)] = line.Substring(separator + 1).TrimEnd('\r');
            }

            return parameters;
        }

        public static string SerializeProcessParameters(IDictionary<string, object> processParameters)
        {
            var text = new StringBuilder();
            foreach (var parameter in processParameters)
            {
                text.Append(parameter.Key).Append('=').Append(parameter.Value).Append('\n');
            }

            return text.ToString();
        }
    }
}

namespace Microsoft.TeamFoundation.Build.Workflow.Activities
{
    public class AgentSettings
    {
        public string Name { get; set; }

        public override string ToString()
        {
            return "AgentSettings(Name=" + this.Name + ")";
        }
    }
}
