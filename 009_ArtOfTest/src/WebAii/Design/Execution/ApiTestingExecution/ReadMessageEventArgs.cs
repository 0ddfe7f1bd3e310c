using System;

namespace ArtOfTest.WebAii.Design.Execution.ApiTestingExecution
{
    /// <summary>
    /// A message the API test runner wrote (ConsoleResultReader): a variable it set (name and value)
    /// or an error (the message).
    /// </summary>
    public class ReadMessageEventArgs : EventArgs
    {
        public ReadMessageEventArgs(object message, string variableName, object variableValue)
        {
            Message = message;
            VariableName = variableName;
            VariableValue = variableValue;
        }

        public object Message { get; private set; }

        public string VariableName { get; private set; }

        public object VariableValue { get; private set; }
    }
}
