using System.Runtime.CompilerServices;

// The HTML format provider reads and builds the document model through its internal members.
[assembly: InternalsVisibleTo("Telerik.Windows.Documents.FormatProviders.Html")]
[assembly: InternalsVisibleTo("Telerik.Windows.Documents.Tests")]
