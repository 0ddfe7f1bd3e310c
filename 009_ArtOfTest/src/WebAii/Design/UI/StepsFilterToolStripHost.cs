using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Telerik.Windows.Controls.Input;

namespace ArtOfTest.WebAii.Design.UI
{
    /// <summary>
    /// ToolStripControlHost so we can host a wpf user control on a toolstrip.
    /// </summary>
    [ToolStripItemDesignerAvailability(ToolStripItemDesignerAvailability.ToolStrip)]
    public class StepsFilterToolStripHost : ToolStripControlHost
    {
        /// <summary>
        /// The WPF filter control is wrapped in a WinForms host so the toolbar can hold it.
        /// </summary>
        public StepsFilterToolStripHost() : base(new StepsFilterWinFormsHost())
        {
            // The host gets a fixed size of 22 by 391 pixels.
            this.Control.Height = 22;
            this.Control.Width = 391;
        }
    }
}
