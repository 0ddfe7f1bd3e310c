using System.Drawing.Design;

namespace ArtOfTest.WebAii.Design.UI.TypeEditors
{
    /// <summary>
    /// The editor named on a step's action point (the offset of a desktop click: DesktopActionDescriptor.OffSet and the
    /// XAML steps' points). The step property editor shows its action point template for a property that names this
    /// editor (RecordViewTemplateSelector); the template edits the point. Declared nowhere: written from those callers.
    /// </summary>
    public class ActionPointEditor : UITypeEditor
    {
    }
}
