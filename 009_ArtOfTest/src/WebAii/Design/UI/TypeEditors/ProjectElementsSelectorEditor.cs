using System.ComponentModel;
using System.Drawing.Design;

namespace ArtOfTest.WebAii.Design.UI.TypeEditors
{
    /// <summary>
    /// The editor named by a step's element properties (an ElementDescriptor of the project's
    /// elements, such as a location step's relative target): the WPF property editor
    /// (RecordViewTemplateSelector) recognizes it and shows the property with its target template;
    /// a property grid offers no editing of its own.
    /// </summary>
    public class ProjectElementsSelectorEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.None;
        }
    }
}
