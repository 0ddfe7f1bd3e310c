/*
 * Minimal wrapper for the time bar's content panel that reports the tag "timebarcontentpanel" and
 * passes AssignReference straight to the base, adding no state.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;
    
    public class TimeBarContentPanel : ContentControl
    {
        #region Properties
        public override string XamlTag
        {
            get { return "timebarcontentpanel"; }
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
