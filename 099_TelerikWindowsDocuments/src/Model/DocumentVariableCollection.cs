using System.Collections;
using System.Collections.Generic;

namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// The variables of a document by name. A value may be any object (text, a fragment or a document); when a
    /// DOCVARIABLE field asks for one, handlers of the document's DocumentVariableEvaluating may give another.
    /// </summary>
    public class DocumentVariableCollection : IEnumerable<KeyValuePair<string, object>>
    {
        private readonly RadDocument document;
        private readonly Dictionary<string, object> variables = new Dictionary<string, object>();

        public DocumentVariableCollection(RadDocument document)
        {
            this.document = document;
        }

        public DocumentVariableCollection(RadDocument document, DocumentVariableCollection other)
            : this(document)
        {
            foreach (KeyValuePair<string, object> variable in other.variables)
            {
                this.variables[variable.Key] = variable.Value;
            }
        }

        /// <summary>
        /// The value of the variable with the given name; null when there is none.
        /// </summary>
        public object this[string name]
        {
            get
            {
                object value;
                this.variables.TryGetValue(name, out value);
                return value;
            }

            set
            {
                this.variables[name] = value;
            }
        }

        public bool Remove(string name)
        {
            return this.variables.Remove(name);
        }

        internal object EvaluateVariableValue(string name)
        {
            DocumentVariableEvaluatingEventArgs eventArgs = new DocumentVariableEvaluatingEventArgs(name, this[name]);
            this.document.OnDocumentVariableEvaluating(eventArgs);
            return eventArgs.Value;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator()
        {
            return this.variables.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
