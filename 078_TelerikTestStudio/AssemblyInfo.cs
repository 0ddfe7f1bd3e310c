using System.Runtime.CompilerServices;

// The IDE's tests write a Visual Studio project for a test project through the internal VSProjectBuilder.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Tests")]
