/*
 * Marks a class for MEF export under the ISelectionMiniToolBar contract, and MetadataAttribute
 * publishes IsDefault alongside the export. Its public Custom subclass sets the flag to false and
 * its internal sealed Default subclass sets it to true, one attribute per class.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class SelectionMiniToolBarAttribute : ExportAttribute
    {
        public SelectionMiniToolBarAttribute()
            : base(typeof(ISelectionMiniToolBar))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomSelectionMiniToolBarAttribute : SelectionMiniToolBarAttribute
    {
        public CustomSelectionMiniToolBarAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultSelectionMiniToolBarAttribute : SelectionMiniToolBarAttribute
    {
        public DefaultSelectionMiniToolBarAttribute()
        {
            this.IsDefault = true;
        }
    }

}
