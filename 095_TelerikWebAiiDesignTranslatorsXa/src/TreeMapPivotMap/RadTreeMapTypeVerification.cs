/*
 * Verification descriptor for a RadTreeMap's RadTreeMapAndPivotMapTypes property that offers
 * RadTreeMapTypeQuickTask as its quick task. GetValueByProperty casts the inherited ControlElement
 * to RadTreeMap and answers for one property key only. GetQuickTasks returns a new quick task
 * whose GetTask builds this same verification with that same key, so the two classes lead to each
 * other.
 */
using System;
using System.Runtime.Serialization;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Silverlight.UI;
using TADDesign = ArtOfTest.Common.Design;
using TAD = ArtOfTest.Common;
using SynoNia = global::Telerik.WebAii.Controls.Xaml;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.TreeMapPivotMap
{
    [Serializable]
    [DataContract(Name = "RadTreeMapTypeVerification")]
    public class RadTreeMapTypeVerification : RadControlStringPropertyVerificationDescriptor, TADDesign.Extensibility.Descriptors.IQuickTasks
    {
        public RadTreeMapTypeVerification()
            : base("radtreemap", typeof(SynoNia.RadTreeMap))
        {
        }

        /// <summary>
        /// Fixes the tag radtreemap, the RadTreeMap control type and the display name TreeMap type;
        /// the caller supplies the element, the value and the property key.
        /// </summary>
        public RadTreeMapTypeVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName)
            : base("radtreemap", element, value, typeof(SynoNia.RadTreeMap), propertyName, "TreeMap type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            SynoNia.RadTreeMap treeMapControl = ControlElement.CastAs<SynoNia.RadTreeMap>();

            switch (name)
            {
                case "RadTreeMapAndPivotMapTypes":
                    return treeMapControl.RadTreeMapAndPivotMapTypes;
                // The match is exact and case-sensitive; any other key, null included, throws
                // InvalidOperationException with the key in the message.
                default:
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public TADDesign.Extensibility.Descriptors.IQuickTask[] GetQuickTasks()
        {
            return new TADDesign.Extensibility.Descriptors.IQuickTask[] { new RadTreeMapTypeQuickTask() };
        }
    }
}
