using System;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A document variable that a field is about to show: its name and value, which a handler may replace.
    /// </summary>
    public class DocumentVariableEvaluatingEventArgs : EventArgs
    {
        public DocumentVariableEvaluatingEventArgs(string name, object value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; private set; }

        public object Value { get; set; }
    }
}
