namespace Telerik.Windows.Automation.Peers
{
    using Telerik.Windows.Controls;
    
    /// <summary>
    /// Exposes <see cref="Telerik.Windows.Controls.RadProgressBar"/> types to UI Automation.
    /// </summary>
    public class RadProgressBarAutomationPeer : Telerik.Windows.Controls.RadProgressBarAutomationPeer
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="RadProgressBarAutomationPeer"/> class.
        /// </summary>
        /// <param name="owner">The <see cref="T:Telerik.Windows.Controls.RadProgressBar"/> instance.</param>
        public RadProgressBarAutomationPeer(Telerik.Windows.Controls.RadProgressBar owner)
            : base(owner)
        {
        }
    }
}
