using System.Runtime.CompilerServices;

// The tests of ArtOfTest.Common build element trees and crawlers on the library's base classes, whose
// constructors and crawl members are internal.
[assembly: InternalsVisibleTo("ArtOfTest.Common.Tests")]

// The framework tests connect browsers and command processors of their own through the Manager's internal
// connect members.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Tests")]

// The DevTools side (its browser manager and headless browser) and the hosts manager program build on the
// framework's internal browser manager contract, command processor and configuration classes.
[assembly: InternalsVisibleTo("Telerik.TestingFramework.CDP")]
[assembly: InternalsVisibleTo("Telerik.TestingFramework.Hosts.Manager")]
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Chromium.Tests")]

// The in-process WPF agent reads the framework's native window commands and XAML peer converter; the desktop
// tests fill XAML trees and read the window pipe's messages.
[assembly: InternalsVisibleTo("ArtOfTest.WpfExtension")]

[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Desktop.Tests")]

// The dialog-match plug-in reads the notification bars' internal control names and prompt patterns.
[assembly: InternalsVisibleTo("Telerik.TestStudio.DialogMatches")]
