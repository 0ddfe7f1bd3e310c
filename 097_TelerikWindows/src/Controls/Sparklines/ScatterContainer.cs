namespace Telerik.Windows.Controls.Sparklines
{
    /// <summary>
    /// Represents a items control that holds and manages the visible point indicators for <see cref="RadScatterSparkline"/> derrived classes.
    /// </summary>
    public class ScatterContainer : IndicatorsContainerBase<ScatterItem, ScatterPanel>
    {
        /// <summary>
        /// Exposes the host panel so the sparkline can hand it the zoom factor and offset.
        /// </summary>
        internal ScatterPanel ScatterPanel
        {
            get
            {
                return this.HostPanel;
            }
        }

        public ScatterContainer() : base() { }
    }
}
