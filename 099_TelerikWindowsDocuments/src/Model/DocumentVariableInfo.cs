namespace Telerik.Windows.Documents.Model
{
    /// <summary>
    /// A document variable as the XAML format keeps it: its name and its text.
    /// </summary>
    public class DocumentVariableInfo
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
