using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Telerik.Windows.Documents.FormatProviders.Html.Tests")]
