namespace ArtOfTest.Common.Design.UI
{
    /// <summary>
    /// An editor that a descriptor generates for its step (AutomationDescriptor.GenerateCustomEditor);
    /// the step's view model keeps it.
    /// </summary>
    public interface ICustomEditor
    {
    }
}
