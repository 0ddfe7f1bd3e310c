/*
 * Maps the positioningindicatorpanel tag to a typed wrapper, so the bullet graph classes can find
 * it with ByType. It has no members of its own, and its AssignReference only calls the base.
 */
namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    using ArtOfTest.WebAii.Controls.Xaml.Wpf;
    using System.Runtime.CompilerServices;

    public class PositioningIndicatorPanel : ArtOfTest.WebAii.Controls.Xaml.Wpf.Control
    {
        public PositioningIndicatorPanel()
        {
        }

        public override string XamlTag
        {
            get
            {
                return "positioningindicatorpanel";
            }
        }

        public override void AssignReference(ArtOfTest.WebAii.Silverlight.AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
