/*
 * Quick task that records whether a navigation pane is expanded and builds a
 * NavigationPaneBoolPropertyVerification for it. Initialize captures the state and hands it to the
 * base Initialize; GetTask then uses ControlElement and Value.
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
	public class NavigationPaneStateQuickTask : RadControlPropertyQuickTask
	{
		protected override string PropertyDescription
		{
			// Must match the "expanded" key in NavigationPaneBoolPropertyVerification's map.
			get { return "expanded"; }
		}
		
		public override AutomationDescriptor GetTask()
		{
			// Passes "IsExpanded" so the built step can read the property back.
			return new NavigationPaneBoolPropertyVerification(ControlElement, Value, "IsExpanded", PropertyDescription);
		}

        public override bool Initialize(ITargetElement currentElement)
        {
        	ArtOfTest.WebAii.Silverlight.FrameworkElement elem = (ArtOfTest.WebAii.Silverlight.FrameworkElement)currentElement;
        	// The state is stored as text: an expanded pane gives "True", a collapsed one "False".
        	string value = elem.CastAs<IRadDiagramNavigationPane>().IsExpanded.ToString();

            Initialize("raddiagramnavigationpane", elem, value);
            return true;
        }
	}
}
