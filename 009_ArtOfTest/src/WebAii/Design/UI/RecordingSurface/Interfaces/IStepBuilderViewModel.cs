/*
 * Declares a single operation that updates a view model's element from an ElementDescriptorTypes
 * value.
 */
namespace ArtOfTest.WebAii.Design.UI.RecordingSurface.Interfaces
{
    internal interface IStepBuilderViewModel
    {
        void UpdateElement(ElementDescriptorTypes edt);
    }
}
