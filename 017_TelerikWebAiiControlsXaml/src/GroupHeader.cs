using ArtOfTest.WebAii.Silverlight;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Silverlight.UI;

namespace Telerik.WebAii.Controls.Xaml
{
    /// <summary>
    /// Class that represends a GroupHeader control.
    /// </summary>
    public class GroupHeader : Control, IGroupHeader
    {
        public GroupHeader()
        {

        }

        /// <summary>
        /// Reassigns any properties that need to be re-evaluated
        /// when a Reference has been changed for this control.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            // Nothing is cached here, so only the base reference needs reassigning.
            base.AssignReference(reference);
        }

        #region Properties

        /// <summary>
        /// Gets the Border element of the control.
        /// </summary>
        public FrameworkElement Border
        {
            get
            {
                // Returns whatever the search returns when no element named Border exists; nothing
                // is cached.
                return this.Find.ByName("Border");
            }
        }

        /// <summary>
        /// Gets the Header element of the control.
        /// </summary>
        public FrameworkElement Header
        {
            get
            {
                return this.Find.ByName("Header");
            }
        }
        #endregion
    }
}
