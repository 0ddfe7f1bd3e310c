/*
 * Verifies a diagram ruler's MeasurementUnit as a string. The description map has one entry whose
 * key and value are both "MeasurementUnit". GetValueByProperty reads it from the element cast to
 * IRadDiagramRuler. GetQuickTasks offers RulerMeasurementUnitQuickTask, which builds this type
 * from the ruler's current unit.
 */
using System;
using ArtOfTest.WebAii.Core;
using System.Windows;
using ArtOfTest.WebAii.ObjectModel;
using System.Windows.Forms;
using ArtOfTest.Common;

using ArtOfTest.WebAii.Controls.HtmlControls;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Design;
using ArtOfTest.WebAii.Design.Execution;
using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Win32.Dialogs;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;

using System.Runtime.Serialization;
using Telerik.WebAii.Design.Translators.Xaml.Common;
using Telerik.WebAii.Controls.Xaml;
namespace Telerik.WebAii.Design.Translators.Xaml.Diagram
{
    /// <summary>
    /// Serialization depends on this contract name.
    /// </summary>
    [DataContract(Name = "RulerStringMeasurementUnitPropertyVerification")]
	[Serializable()]
    [Sentence("Measurement Unit", "{PropertyDescription}{Comparison}{Value}")]	
    public class RulerStringMeasurementUnitPropertyVerification : RadControlStringPropertyVerificationDescriptor, IQuickTasks
    {
		#region Helper methods

		protected override void InitializeDescriptionPropertyReference()
		{
			// The key equals the property name, so the description and propertyName can be the
			// same string.
			DescriptionPropertyReference["MeasurementUnit"]= "MeasurementUnit";		
		}

        #endregion

        #region Constructor

        /// <summary>
        /// Gives the base only the tag "raddiagramruler" and the ruler interface.
        /// </summary>
        public RulerStringMeasurementUnitPropertyVerification()
            : base("raddiagramruler", typeof(IRadDiagramRuler))
        {
            
        }
        
        /// <summary>
        /// propertyName must be "MeasurementUnit"; RulerMeasurementUnitQuickTask passes exactly
        /// that.
        /// </summary>
        public RulerStringMeasurementUnitPropertyVerification(ArtOfTest.WebAii.Silverlight.FrameworkElement element, object value, string propertyName, string propertyDescription)
            : base("raddiagramruler",
                element,
                value,
                typeof(IRadDiagramRuler),
                 propertyName,
				propertyDescription)
        {
        }

        #endregion

        #region GetValueByProperty

        protected override object GetValueByProperty(string name)
        {
            // The unit is read on each call.
            IRadDiagramRuler control = ControlElement.CastAs<IRadDiagramRuler>();
			switch ( name )
			{
				case "MeasurementUnit" : {
					return control.MeasurementUnit;
				}
				default :
	                // Names other than "MeasurementUnit" throw, including null.
	                throw new InvalidOperationException(
	                    "Unhandled property verification scenario! Property: [" + name + "].");
            }
        }
        
        #endregion
		
		#region IQuickTasks

		public IQuickTask[] GetQuickTasks()
		{
			// A fresh quick task per call.
			return new IQuickTask[] { new RulerMeasurementUnitQuickTask() };
		}

		#endregion
    }
}
