/*
 * Exports the marked class through MEF under the UILayersBuilder contract. Unlike the dialog
 * attributes, it carries no IsDefault metadata.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;
    using Telerik.Windows.Documents.UI.Layers;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public class CustomUILayersBuilderAttribute : ExportAttribute
    {
        public CustomUILayersBuilderAttribute()
            : base(typeof(UILayersBuilder))
        {
        }
    }
}
