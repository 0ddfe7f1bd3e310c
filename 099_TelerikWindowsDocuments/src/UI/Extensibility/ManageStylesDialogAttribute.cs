/*
 * Marks a class for MEF export under the IManageStylesDialog contract. MetadataAttribute exposes
 * IsDefault as export metadata, which lets the internal sealed Default subclass (true) be told
 * apart from the public Custom subclass (false). A subclass that never sets IsDefault also reports
 * false, since that is the bool default.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public abstract class ManageStylesDialogAttribute: ExportAttribute
    {
        public ManageStylesDialogAttribute()
            : base(typeof(IManageStylesDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomManageStylesDialogAttribute : ManageStylesDialogAttribute
    {
        public CustomManageStylesDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultManageStylesDialogAttribute : ManageStylesDialogAttribute
    {
        public DefaultManageStylesDialogAttribute()
        {
            this.IsDefault = true;
        }
    }
}
