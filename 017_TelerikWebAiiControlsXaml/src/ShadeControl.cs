/*
 * Minimal wrapper for a shade element that reports the tag "shadecontrol" and forwards
 * AssignReference to the base without adding any state.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;
    
    public class ShadeControl : ContentControl
    {
        #region Properties
        public override string XamlTag
        {
            get { return "shadecontrol"; }
        }
        #endregion

        #region AssignReference method
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion //AssignReference method
    }
}
