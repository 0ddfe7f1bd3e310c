/*
 * Exposes the parts of the time bar's stack panel: every ShadeControl inside it, the named
 * selection thumb, and the left and right handle thumbs. Each getter searches anew on every read
 * and returns a live wrapper.
 */
namespace Telerik.WebAii.Controls.Xaml
{
    using ArtOfTest.WebAii.Silverlight.UI;
    using ArtOfTest.WebAii.Silverlight;
    using System.Collections.Generic;

    public class TimeBarStackPanel : ContentControl
    {
        #region Properties
        public IList<ShadeControl> ShadeControls
        {
            get { return this.Find.AllByType<ShadeControl>(); }
        }

        public SelectionThumb SelectionThumb
        {
            get { return this.Find.ByName<SelectionThumb>("PART_SelectionThumb"); }            
        }

        /// <summary>
        /// These getters use the same part names that SelectionThumb measures, but they return the
        /// Thumb wrappers themselves instead of sizes stored at AssignReference.
        /// </summary>
        public Thumb LeftHandle
        {
            get { return this.Find.ByName<Thumb>("PART_LeftHandle"); }
        }

        public Thumb RightHandle
        {
            get { return this.Find.ByName<Thumb>("PART_RightHandle"); }
        }

        public override string XamlTag
        {
            get { return "timebarstackpanel"; }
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
