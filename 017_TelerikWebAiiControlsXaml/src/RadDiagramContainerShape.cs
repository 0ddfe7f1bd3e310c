// RadDiagramContainerShape is declared in no file of the first commit: written from its interface (IRadDiagramContainerShape, 017) and the 095 translators
// that cast to it, after the toolbox wrapper beside it.

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// A Xaml flavor of the Telerik RadDiagramContainerShape control. <seealso cref="IRadDiagramContainerShape"/>
    /// </summary>
    public class RadDiagramContainerShape : RadDiagramShapeBase, IRadDiagramContainerShape
    {
    }
}
