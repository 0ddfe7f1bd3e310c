namespace Telerik.Windows.Documents.Model
{
    public enum FieldShadingType
    {
        Never,
        Always,
        WhenSelected
    }
}
