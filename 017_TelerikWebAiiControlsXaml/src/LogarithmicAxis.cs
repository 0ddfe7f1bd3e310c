namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A numerical axis of a RadCartesianChart whose values run on a logarithmic scale. It reads as a
    /// linear axis does: its line, ticks, labels and title.
    /// </summary>
    public class LogarithmicAxis : LinearAxis
    {
        public LogarithmicAxis()
            : base()
        {
        }

        /// <summary>
        /// Gets the xaml tag that represents the control.
        /// </summary>
        public override string XamlTag
        {
            get { return "logarithmicaxis"; }
        }
    }
}
