/*
 * Quick task that captures how many shapes a diagram holds and builds a
 * DiagramIntegerPropertyVerification expecting that number. Initialize stores the element and
 * count through the base Initialize; GetTask reads them back as ControlElement and Value.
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
	public class ShapesCountQuickTask : RadControlPropertyQuickTask
	{
		protected override string PropertyDescription
		{
			// Same text as the "shapes count" key in DiagramIntegerPropertyVerification.
			get { return "shapes count"; }
		}
		
		public override AutomationDescriptor GetTask()
		{
			// The dotted name matches a GetValueByProperty case there.
			return new DiagramIntegerPropertyVerification(ControlElement, Value, "RadDiagramShapes.Count", PropertyDescription);
		}

        public override bool Initialize(ITargetElement currentElement)
        {
        	// A hard cast: a target that is not a FrameworkElement throws, so false is never
        	// returned.
        	ArtOfTest.WebAii.Silverlight.FrameworkElement elem = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
        	// Example: 5 shapes on the diagram are recorded as 5 for later comparison.
        	int value = elem.CastAs<IRadDiagram>().RadDiagramShapes.Count;

            Initialize("raddiagram", elem, value);
            return true;
        }
	}
}
