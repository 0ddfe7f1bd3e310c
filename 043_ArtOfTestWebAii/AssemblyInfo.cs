using System.Runtime.CompilerServices;

// The tests of ArtOfTest.Common build element trees and crawlers on the library's base classes, whose
// constructors and crawl members are internal.
[assembly: InternalsVisibleTo("ArtOfTest.Common.Tests")]

// The framework tests connect browsers and command processors of their own through the Manager's internal
// connect members.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Tests")]

[assembly: InternalsVisibleTo("ArtOfTest.WpfExtension")]

[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Desktop.Tests")]
