/*
 * Quick task that captures how many connections a diagram holds and turns that into a
 * DiagramIntegerPropertyVerification expecting the same number. GetTask relies on ControlElement
 * and Value, which Initialize passes to the base Initialize call, so Initialize comes first.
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
	public class ConnectionsCountQuickTask : RadControlPropertyQuickTask
	{
		protected override string PropertyDescription
		{
			// Matches the "connections count" key in DiagramIntegerPropertyVerification's
			// description map.
			get { return "connections count"; }
		}
		
		public override AutomationDescriptor GetTask()
		{
			// "RadDiagramConnections.Count" is a case in
			// DiagramIntegerPropertyVerification.GetValueByProperty, so the built step can read it
			// back.
			return new DiagramIntegerPropertyVerification(ControlElement, Value, "RadDiagramConnections.Count", PropertyDescription);
		}

        public override bool Initialize(ITargetElement currentElement)
        {
        	// The hard cast throws InvalidCastException for a non-FrameworkElement target; the
        	// method never returns false.
        	ArtOfTest.WebAii.Silverlight.FrameworkElement elem = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
        	// Example: a diagram with 3 connections records 3, and the step later reads the count
        	// again to compare with 3.
        	int value = elem.CastAs<IRadDiagram>().RadDiagramConnections.Count;

            Initialize("raddiagram", elem, value);
            return true;
        }
	}
}
