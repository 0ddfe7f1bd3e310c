using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Design.UI.TypeEditors;

namespace ArtOfTest.Common.Design.UI.TypeEditors
{
    /// <summary>
    /// Property-grid editor of a descriptor's data bindings: drops down the editor that binds the
    /// descriptor's DataDriven properties to data columns.
    /// </summary>
    public class DataDrivenPropertyEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            AutomationDescriptor descriptor = context == null ? null : context.Instance as AutomationDescriptor;
            IWindowsFormsEditorService service = provider == null ? null
                : provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            if (descriptor != null && service != null)
            {
                service.DropDownControl(new DataDrivenPropertyEditorControl(descriptor));
            }

            return value;
        }
    }
}
