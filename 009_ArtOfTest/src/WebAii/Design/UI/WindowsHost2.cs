using System.Windows.Forms.Integration;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// Hosts a Windows Forms control (the property grid of the record view, the test data viewer of the web
    /// package) inside the WPF views; the control is set through Child.
    /// </summary>
    public class WindowsHost2 : WindowsFormsHost
    {
    }
}
