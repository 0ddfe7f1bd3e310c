/*
 * Verifies the map type shown by a RadPivotMap. GetValueByProperty returns
 * RadTreeMapAndPivotMapTypes from the live element for the key of the same name. GetQuickTasks
 * offers one type quick task. The description is fixed to "PivotMap type".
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
	[DataContract(Name = "RadPivotMapTypeVerification")]
    public class RadPivotMapTypeVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the tag and control type, with no element or value.
        /// </summary>
        public RadPivotMapTypeVerification()
            : base("radpivotmap", typeof(RadPivotMap))
        {
        }

        public RadPivotMapTypeVerification(FrameworkElement element, object value, string propertyName)
            : base("radpivotmap", element, value, typeof(RadPivotMap), propertyName, "PivotMap type")
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadPivotMap radPivotMap = ControlElement.CastAs<RadPivotMap>();

            // The single accepted key is "RadTreeMapAndPivotMapTypes"; it is case-sensitive.
            switch (name)
            {
                case "RadTreeMapAndPivotMapTypes":
                    // The value is returned as-is, and the base descriptor decides how it is
                    // compared.
                    return radPivotMap.RadTreeMapAndPivotMapTypes;
                default:
                    // Any other key throws, naming the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            return new IQuickTask[] 
            {
                new RadPivotMapTypeQuickTask(),
            };
        }

    }
}
