/*
 * Minimal wrapper for the time bar panel that reports the tag "timebarpanel" and forwards
 * AssignReference to the base without keeping any state of its own.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;
    
    public class TimeBarPanel : ContentControl
    {
        #region Properties
        public override string XamlTag
        {
            get { return "timebarpanel"; }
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
