/*
 * Verifies the background color of a RadTreeMapItem. GetValueByProperty maps the key
 * "TreeMapItemColorValue" to the item's BackgroundColorValue, and GetQuickTasks offers the color
 * quick task. The description is fixed to "TreeMapItem color".
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeMapPivotMap
{
    [Serializable]
	[DataContract(Name = "TreeMapItemColorVerification")]
    public class TreeMapItemColorVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the item tag and type.
        /// </summary>
        public TreeMapItemColorVerification()
            : base("radtreemapitem", typeof(RadTreeMapItem))
        {
        }

        public TreeMapItemColorVerification(FrameworkElement element, object value, string propertyName)
            : base("radtreemapitem", element, value, typeof(RadTreeMapItem), propertyName, "TreeMapItem color")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadTreeMapItem treemapItem = ControlElement.CastAs<RadTreeMapItem>();

            // The key is "TreeMapItemColorValue" while the member read is BackgroundColorValue, so
            // a caller must use the key, not the member name.
            switch (name)
            {
                case "TreeMapItemColorValue":
                    // Read from the live item at the time of the call.
                    return treemapItem.BackgroundColorValue;
                default:
                    // Any other key throws, naming the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new TreeMapItemColorQuickTask(),
            };
        }

    }
}
