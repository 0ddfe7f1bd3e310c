namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// A numerical axis of a RadCartesianChart whose values run on a logarithmic scale. It reads as a
    /// linear axis does.
    /// </summary>
    public class LogarithmicAxis : LinearAxis
    {
        public LogarithmicAxis()
            : base()
        {
        }

        public override string XamlTag
        {
            get { return "logarithmicaxis"; }
        }
    }
}
