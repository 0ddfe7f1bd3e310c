using System.Runtime.CompilerServices;

// The framework tests connect browsers and command processors of their own through the Manager's internal
// connect members.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Tests")]

// The DevTools side (its browser manager and headless browser) and the hosts manager program build on the
// framework's internal browser manager contract, command processor and configuration classes.
[assembly: InternalsVisibleTo("Telerik.TestingFramework.CDP")]
[assembly: InternalsVisibleTo("Telerik.TestingFramework.Hosts.Manager")]
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Chromium.Tests")]

// The image processor program serves the framework's requests through the internal local pipe communicators and
// image processing commands; its tests start it through the internal ImageProcessorController.
[assembly: InternalsVisibleTo("Telerik.TestStudio.ImageProcessor")]
[assembly: InternalsVisibleTo("Telerik.TestStudio.ImageProcessor.Tests")]

// The in-process WPF agent reads the framework's native window commands and XAML peer converter; the desktop
// tests fill XAML trees and read the window pipe's messages.
[assembly: InternalsVisibleTo("ArtOfTest.WpfExtension")]

[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Desktop.Tests")]

// The design-time loader (ArtOfTest.WebAii.Design) finds the custom Silverlight type providers of the assemblies it
// indexes through CustomSilverlightTypesUtils.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design")]
// The IDE's WPF package (092) lists the running applications (ProcessViewModel) in its ribbon tab and application dialog.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Wpf")]
// The IDE's web package (091) finds a Silverlight test's out-of-browser application (SilverlightUtils) in its options dialog.
[assembly: InternalsVisibleTo("Telerik.TestStudio.Web")]

// The add-on inside Internet Explorer registers its MIME filter by process bitness (Process.Is64Bit) and hooks window
// creation (WinEventHook) through the framework's internals.
[assembly: InternalsVisibleTo("ArtOfTest.InternetExplorer")]

// The XAML control wrappers read the tag a wrapper type stands for (FrameworkElement.GetTagNameFromType) and their
// tests refresh visual trees built in the test.
[assembly: InternalsVisibleTo("Telerik.WebAii.Controls.Xaml")]
[assembly: InternalsVisibleTo("Telerik.WebAii.Controls.Xaml.Wpf")]
[assembly: InternalsVisibleTo("Telerik.WebAii.Controls.Xaml.Tests")]

// The dialog-match plug-in reads the notification bars' internal control names and prompt patterns.
[assembly: InternalsVisibleTo("Telerik.TestStudio.DialogMatches")]

// The design remote recorders, loaded into Internet Explorer or a WPF application, read the platform and the registry's
// 32/64-bit views (Settings.GetPlatform, Settings.Win32) to find the installed packages.
[assembly: InternalsVisibleTo("ArtOfTest.WebAii.Design.RemoteRecorder")]
