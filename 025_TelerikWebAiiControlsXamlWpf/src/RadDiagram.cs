// RadDiagram is declared in no file of the first commit: written from its interface (IRadDiagram, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagram control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagram"/>
    /// </summary>
    public class RadDiagram : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control, IRadDiagram
    {
        private static AutomationProperty activeToolProperty = new AutomationProperty(@"ActiveTool", typeof(string));

        private static AutomationProperty positionProperty = new AutomationProperty(@"Position", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Point));

        private static AutomationProperty zoomProperty = new AutomationProperty(@"Zoom", typeof(double));

        /// <summary>
        /// Gets the shapes found in the diagram's visual tree. <seealso cref="IRadDiagramShape"/>
        /// </summary>
        public IList<IRadDiagramShape> RadDiagramShapes
        {
            get
            {
                return this.Find.AllByType<IRadDiagramShape>();
            }
        }

        /// <summary>
        /// Gets the connections found in the diagram's visual tree. <seealso cref="IRadDiagramConnection"/>
        /// </summary>
        public IList<IRadDiagramConnection> RadDiagramConnections
        {
            get
            {
                return this.Find.AllByType<IRadDiagramConnection>();
            }
        }

        /// <summary>
        /// Gets the name of the active tool.
        /// </summary>
        public string ActiveTool
        {
            get
            {
                return (string)this.GetProperty(activeToolProperty);
            }
        }

        /// <summary>
        /// Gets the x-coordinate of the diagram position.
        /// </summary>
        public double PositionX
        {
            get
            {
                return ((ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)this.GetProperty(positionProperty)).X;
            }
        }

        /// <summary>
        /// Gets the y-coordinate of the diagram position.
        /// </summary>
        public double PositionY
        {
            get
            {
                return ((ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)this.GetProperty(positionProperty)).Y;
            }
        }

        /// <summary>
        /// Gets the zoom factor of the diagram.
        /// </summary>
        public double Zoom
        {
            get
            {
                return (double)this.GetProperty(zoomProperty);
            }
        }
    }
}
