/*
 * Quick task that captures a diagram ruler's Placement as text and builds a
 * RulerStringPlacementPropertyVerification expecting it. Initialize passes the element and text to
 * the base Initialize; GetTask reads them back as ControlElement and Value.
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
	public class RulerPlacementQuickTask : RadControlPropertyQuickTask
	{
		protected override string PropertyDescription
		{
			// Serves as the description of the built step.
			get { return "Placement"; }
		}
		
		public override AutomationDescriptor GetTask()
		{
			// "Placement" matches the only case in the verification's GetValueByProperty.
			return new RulerStringPlacementPropertyVerification(ControlElement, Value, "Placement", PropertyDescription);
		}

        public override bool Initialize(ITargetElement currentElement)
        {
        	ArtOfTest.WebAii.Silverlight.FrameworkElement elem = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
        	// ToString here and in the verification's GetValueByProperty keep the recorded and the
        	// live value in the same string form.
        	string value = elem.CastAs<IRadDiagramRuler>().Placement.ToString();

            Initialize("raddiagramruler", elem, value);
            return true;
        }
	}
}
