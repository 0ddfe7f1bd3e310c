/*
 * Verifies the height or width of a RadPivotMap element. GetValueByProperty looks up the live
 * value by a property key, and GetQuickTasks offers the height and width quick tasks for this
 * check. Each value is read from ControlElement at the time of the call.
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
    /// The serialized contract name is the string in DataContract, not the class name, so changing
    /// that string changes the stored name.
    /// </summary>
    [Serializable]
	[DataContract(Name = "RadPivotMapDimensionsVerification")]
    public class RadPivotMapDimensionsVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
        /// <summary>
        /// Sets only the tag and control type; no element, value or property name is supplied here.
        /// </summary>
        public RadPivotMapDimensionsVerification()
            : base("radpivotmap", typeof(RadPivotMap))
        {
        }

        public RadPivotMapDimensionsVerification(FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("radpivotmap", element, value, typeof(RadPivotMap), propertyName, propertyDescription)
        {
        }

        protected override object GetValueByProperty(string name)
        {
            RadPivotMap pivotElement = ControlElement.CastAs<RadPivotMap>();

            // The key must be exactly "Height" or "Width"; the match is case-sensitive, so
            // "height" falls through to the exception.
            switch (name)
            {
                case "Height":
                    return pivotElement.Height;
				case "Width":
					return pivotElement.Width;
                default:
                    // Any other key stops the verification with an exception that names the key.
                    throw new InvalidOperationException("Unhandled property verification scenario! Property: [" + name + "].");
            }
        }

        public IQuickTask[] GetQuickTasks()
        {
            // Each entry is a fresh quick task, one for each dimension that the switch handles.
            return new IQuickTask[]
            {
                new RadPivotMapHeightQuickTask(),
                new RadPivotMapWidthQuickTask(),
            };
        }
    }
}
