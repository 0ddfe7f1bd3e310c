// RadDiagramConnection is declared in no file of the first commit: written from its interface (IRadDiagramConnection, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramConnection control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramConnection"/>
    /// </summary>
    public class RadDiagramConnection : ArtOfTest.WebAii.Controls.Xaml.Wpf.ContentControl, IRadDiagramConnection
    {
        private static AutomationProperty isSelectedProperty = new AutomationProperty(@"IsSelected", typeof(bool));

        private static AutomationProperty startPointProperty = new AutomationProperty(@"StartPoint", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Point));

        private static AutomationProperty endPointProperty = new AutomationProperty(@"EndPoint", typeof(ArtOfTest.WebAii.Controls.Xaml.Wpf.Point));

        /// <summary>
        /// Gets whether the connection is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return (bool)this.GetProperty(isSelectedProperty);
            }
        }

        /// <summary>
        /// Gets the x-coordinate of the starting point.
        /// </summary>
        public double StartPointX
        {
            get
            {
                return ((ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)this.GetProperty(startPointProperty)).X;
            }
        }

        /// <summary>
        /// Gets the y-coordinate of the starting point.
        /// </summary>
        public double StartPointY
        {
            get
            {
                return ((ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)this.GetProperty(startPointProperty)).Y;
            }
        }

        /// <summary>
        /// Gets the x-coordinate of the ending point.
        /// </summary>
        public double EndPointX
        {
            get
            {
                return ((ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)this.GetProperty(endPointProperty)).X;
            }
        }

        /// <summary>
        /// Gets the y-coordinate of the ending point.
        /// </summary>
        public double EndPointY
        {
            get
            {
                return ((ArtOfTest.WebAii.Controls.Xaml.Wpf.Point)this.GetProperty(endPointProperty)).Y;
            }
        }
    }
}
