/*
 * Marks a class for MEF export under the ITabStopsPropertiesDialog contract, with IsDefault
 * published as export metadata through MetadataAttribute. CustomTabStopsPropertiesDialogAttribute
 * is public and sets false, while DefaultTabStopsPropertiesDialogAttribute is internal, sealed and
 * sets true. AllowMultiple = false allows one per class.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [MetadataAttribute]
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    public abstract class TabStopsPropertiesDialogAttribute : ExportAttribute
    {
        public TabStopsPropertiesDialogAttribute()
            : base(typeof(ITabStopsPropertiesDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomTabStopsPropertiesDialogAttribute : TabStopsPropertiesDialogAttribute
    {
        public CustomTabStopsPropertiesDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultTabStopsPropertiesDialogAttribute : TabStopsPropertiesDialogAttribute
    {
        public DefaultTabStopsPropertiesDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

}
