/*
 * Marks a class for MEF export under the IWatermarkSettingsDialog contract, with IsDefault made
 * available as export metadata by MetadataAttribute. The public Custom subclass assigns false, and
 * the internal sealed Default subclass, usable only inside this assembly, assigns true. A class
 * may carry just one.
 */
namespace Telerik.Windows.Documents.UI.Extensibility
{
    using System;
    using System.ComponentModel.Composition;

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
    [MetadataAttribute]
    public abstract class WatermarkSettingsDialogAttribute : ExportAttribute
    {
        public WatermarkSettingsDialogAttribute()
            : base(typeof(IWatermarkSettingsDialog))
        {

        }

        public bool IsDefault { get; protected set; }
    }

    public class CustomWatermarkSettingsDialogAttribute : WatermarkSettingsDialogAttribute
    {
        public CustomWatermarkSettingsDialogAttribute()
        {
            this.IsDefault = false;
        }
    }

    internal sealed class DefaultWatermarkSettingsDialogAttribute : WatermarkSettingsDialogAttribute
    {
        public DefaultWatermarkSettingsDialogAttribute()
        {
            this.IsDefault = true;
        }
    }

}
