/*
 * Verifies how many items a RadTreeMap holds. GetValueByProperty counts RadTreeMapItemList on the
 * live element for the key "RadTreeMapItems.Count", and GetQuickTasks offers the matching quick
 * task. It uses the same key and description as the pivot map version, but a different tag and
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
    [Serializable]
	[DataContract(Name = "RadTreeMapItemsCountVerification")]
    public class RadTreeMapItemsCountVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the "radtreemap" tag and the control type.
        /// </summary>
        public RadTreeMapItemsCountVerification()
            : base("radtreemap", typeof(RadTreeMap))
        {
        }

        /// <summary>
        /// The description is fixed to "RadTreeMapItems count".
        /// </summary>
        public RadTreeMapItemsCountVerification(FrameworkElement element, object value, string propertyName)
            : base("radtreemap", element, value, typeof(RadTreeMap), propertyName, "RadTreeMapItems count")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadTreeMap treeMapElement = ControlElement.CastAs<RadTreeMap>();

            switch (name)
            {
                case "RadTreeMapItems.Count":
                    // Returns the integer count of the list; an empty list gives 0.
                    return treeMapElement.RadTreeMapItemList.Count;
                default:
                    // Any other key throws, naming the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[]
            {
                new RadTreeMapItemsCountQuickTask(),
            };
        }
    }
}
