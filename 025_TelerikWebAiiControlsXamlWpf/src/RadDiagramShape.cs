// RadDiagramShape is declared in no file of the first commit: written from its interface (IRadDiagramShape, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramShape control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramShape"/>
    /// </summary>
    public class RadDiagramShape : RadDiagramShapeBase, IRadDiagramShape
    {
        private static AutomationProperty rotationAngleProperty = new AutomationProperty(@"RotationAngle", typeof(double));

        /// <summary>
        /// Gets the angle (in degrees) by which the shape is rotated.
        /// </summary>
        public int RotationAngle
        {
            get
            {
                return (int)(double)this.GetProperty(rotationAngleProperty);
            }
        }
    }
}
