// RadDiagramContainerShape is declared in no file of the first commit: written from its interface (IRadDiagramContainerShape, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Provides access to a/an RadDiagramContainerShape control in your WPF applications. Automation 
    /// support is provided at all levels including: navigation, events, actions, verifications, and 
    /// design-time designers. <seealso cref="IRadDiagramContainerShape"/>
    /// </summary>
    public class RadDiagramContainerShape : RadDiagramShapeBase, IRadDiagramContainerShape
    {
    }
}
