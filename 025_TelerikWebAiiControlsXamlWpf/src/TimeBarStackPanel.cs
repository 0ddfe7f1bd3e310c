using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight TimeBarStackPanel control.
    /// </summary>
    public class TimeBarStackPanel : ContentControl
    {
        #region Constructor
        /// <summary>
        /// Initializes a new instance of the TimeBarStackPanel class.
        /// </summary>
        public TimeBarStackPanel()
        {
        }
        #endregion

        #region Properties

        /// <summary>
        /// Gets a list of all <see cref="ShadeControl"></see> controls in the current layout.
        /// </summary>
        public IList<ShadeControl> ShadeControls
        {
            get
            {
                // Searched on every read, so the list follows the current shading.
                return this.Find.AllByType<ShadeControl>();
            }
        }

        /// <summary>
        /// Gets a SelectionThumb that can be found inside the RadTimeBar.
        /// </summary>
        public SelectionThumb SelectionThumb
        {
            get
            {
                // Found by template part name; returns the first match under this panel.
                return this.Find.ByName<SelectionThumb>("PART_SelectionThumb");
            }
        }

        /// <summary>
        /// Gets a thumb of left side of SelectionThumb that can be found inside the RadTimeBar.
        /// </summary>
        public Thumb LeftHandle
        {
            get
            {
                // Same part name that SelectionThumb reads, so both return the same handle when
                // only one thumb exists.
                return this.Find.ByName<Thumb>("PART_LeftHandle");
            }
        }

        /// <summary>
        /// Gets a thumb of right side of SelectionThumb that can be found inside the RadTimeBar.
        /// </summary>
        public Thumb RightHandle
        {
            get
            {
                return this.Find.ByName<Thumb>("PART_RightHandle");
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "timebarstackpanel";
            }
        }
        #endregion
        
        /// <summary>
        /// Assigns reference of the actual element in the web page to the current TimeBarStackPanel.
        /// </summary>
        /// <param name="reference"></param>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
    }
}
