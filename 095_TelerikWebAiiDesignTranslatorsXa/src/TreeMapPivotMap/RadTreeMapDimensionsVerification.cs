/*
 * Verifies the height or width of a RadTreeMap element. GetValueByProperty reads the requested
 * dimension from the live element, and GetQuickTasks offers the height and width quick tasks. It
 * has the same shape as RadPivotMapDimensionsVerification but targets the "radtreemap" tag and
 * type.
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
    /// The contract name stored during serialization is this string, independent of the class name.
    /// </summary>
    [Serializable]
	[DataContract(Name = "RadTreeMapDimensionsVerification")]
    public class RadTreeMapDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the tag and control type; the other fields stay unset.
        /// </summary>
        public RadTreeMapDimensionsVerification()
            : base("radtreemap", typeof(RadTreeMap))
        {
        }

        /// <summary>
        /// The caller supplies the description, so the height and width checks can word themselves
        /// differently.
        /// </summary>
        public RadTreeMapDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radtreemap", element, value, typeof(RadTreeMap), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadTreeMap treeMapElement = ControlElement.CastAs<RadTreeMap>();

            // Only "Height" and "Width" are accepted, and the comparison is case-sensitive.
            switch (name)
            {
                case "Height":
                    return treeMapElement.Height;
				case "Width":
					return treeMapElement.Width;
                default:
                    // Any other key throws an exception that names the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new RadTreeMapHeightQuickTask(),
                new RadTreeMapWidthQuickTask(),
            };
        }
    }
}
