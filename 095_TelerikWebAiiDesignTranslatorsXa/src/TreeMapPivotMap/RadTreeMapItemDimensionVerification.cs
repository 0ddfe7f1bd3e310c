/*
 * Verifies the height or width of a single RadTreeMapItem. GetValueByProperty reads the requested
 * dimension from the live item, and GetQuickTasks offers the height and width quick tasks.
 * RadTreeMapItemTranslator lists this type, so the check is available on items inside a tree map
 * or a pivot map.
 */
using System;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Controls.Xaml;
using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeMapPivotMap
{
    /// <summary>
    /// The contract name is spelled "RadTreeMapItemDimensionsVerification", which differs from the
    /// class name; serialization uses the attribute string.
    /// </summary>
    [Serializable]
	[DataContract(Name = "RadTreeMapItemDimensionsVerification")]
    public class RadTreeMapItemDimensionVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the "radtreemapitem" tag and the type.
        /// </summary>
        public RadTreeMapItemDimensionVerification()
            : base("radtreemapitem", typeof(RadTreeMapItem))
        {
        }

        public RadTreeMapItemDimensionVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtreemapitem", element, value, typeof(RadTreeMapItem), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadTreeMapItem treeMapItemElement = ControlElement.CastAs<RadTreeMapItem>();

			// Only "Height" and "Width" are handled, and the match is case-sensitive.
			switch (name)
			{
				case "Height":
					return treeMapItemElement.Height;
				case "Width":
					return treeMapItemElement.Width;
				default:
					// Any other key throws, naming the key.
					throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
			}
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new RadTreeMapItemHeightQuickTask(),
				new RadTreeMapItemWidthQuickTask()
            };
        }
    }
}
