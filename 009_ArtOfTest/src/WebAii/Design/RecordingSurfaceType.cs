namespace ArtOfTest.WebAii.Design
{
    /// <summary>
    /// The kind of recording surface a test package records on: a browser's own window, a browser's pop-up, a
    /// remoted or run-to-step recorder, or the application of a Silverlight, WPF or native desktop test.
    /// </summary>
    public enum RecordingSurfaceType
    {
        Native,
        HtmlPopup,
        Remoted,
        RunToStep,
        Silverlight,
        SilverlightDesktopApplication,
        OOB,
        Wpf,
        AutomationHosting
    }
}
