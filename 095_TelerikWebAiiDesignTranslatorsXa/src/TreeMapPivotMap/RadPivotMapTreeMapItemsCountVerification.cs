/*
 * Verifies how many tree map items a RadPivotMap holds. GetValueByProperty counts
 * RadTreeMapItemList on the live element when the key is "RadTreeMapItems.Count", and
 * GetQuickTasks offers the matching single quick task. It mirrors RadTreeMapItemsCountVerification
 * but targets the pivot map tag.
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
	[DataContract(Name = "RadPivotMapTreeMapItemsCountVerification")]
    public class RadPivotMapTreeMapItemsCountVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the "radpivotmap" tag and the control type; element and value stay unset.
        /// </summary>
        public RadPivotMapTreeMapItemsCountVerification()
            : base("radpivotmap", typeof(RadPivotMap))
        {
        }

        /// <summary>
        /// The description is fixed as "RadTreeMapItems count" and cannot be supplied by the
        /// caller.
        /// </summary>
        public RadPivotMapTreeMapItemsCountVerification(FrameworkElement element, object value, string propertyName)
            : base("radpivotmap", element, value, typeof(RadPivotMap), propertyName, "RadTreeMapItems count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadPivotMap pivotElement = ControlElement.CastAs<RadPivotMap>();

            switch (name)
            {
                // Returns an integer count, for example 0 when the list is empty.
                case "RadTreeMapItems.Count":
                    return pivotElement.RadTreeMapItemList.Count;
                default:
                    // Any other key throws, with the key included in the message.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new RadPivotMapTreeMapItemsCountQuickTask(),
            };
        }
    }
}
