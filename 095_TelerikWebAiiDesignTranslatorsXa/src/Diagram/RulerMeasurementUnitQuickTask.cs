/*
 * Quick task that reads a diagram ruler's MeasurementUnit and builds a
 * RulerStringMeasurementUnitPropertyVerification expecting that unit. Initialize stores the
 * element and value through the base Initialize before GetTask uses them.
 */
using ArtOfTest.Common;
using ArtOfTest.Common.Design.Extensibility;
using ArtOfTest.Common.Design.Extensibility.Descriptors;
using ArtOfTest.WebAii.Core;
using Telerik.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight;
using Telerik.WebAii.Design.Translators.Xaml.Common;

namespace Telerik.WebAii.Design.Translators.Xaml.Diagram
{
	public class RulerMeasurementUnitQuickTask : RadControlPropertyQuickTask
	{
		protected override string PropertyDescription
		{
			// Used as the description for the built step.
			get { return "Measurement Unit"; }
		}
		
		public override AutomationDescriptor GetTask()
		{
			// "MeasurementUnit" is the one name
			// RulerStringMeasurementUnitPropertyVerification.GetValueByProperty handles.
			return new RulerStringMeasurementUnitPropertyVerification(ControlElement, Value, "MeasurementUnit", PropertyDescription);
		}

        public override bool Initialize(ITargetElement currentElement)
        {
        	ArtOfTest.WebAii.Silverlight.FrameworkElement elem = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
        	// Already a string on the ruler interface, so unlike Placement no ToString call is
        	// made.
        	string value = elem.CastAs<IRadDiagramRuler>().MeasurementUnit;

            Initialize("raddiagramruler", elem, value);
            return true;
        }
	}
}
