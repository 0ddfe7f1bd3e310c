namespace Telerik.Windows.Documents.Commands.Styles
{
    /// <summary>
    /// Holds a property value that a command saved for undo; a null box means there was no value to save.
    /// </summary>
    public class ValueBox<T>
    {
        public ValueBox(T value)
        {
            this.Value = value;
        }

        public T Value { get; private set; }
    }
}
