using System.Collections.Generic;
using ArtOfTest.WebAii.Controls.Xaml;
using ArtOfTest.WebAii.Controls.Xaml.Wpf;
using ArtOfTest.WebAii.Silverlight;

namespace Telerik.WebAii.Controls.Xaml.Wpf
{
    /// <summary>
    /// Represents a Silverlight GroupContainer control.
    /// </summary>
    public class GroupContainer : ContentControl
    {
        #region Fields

        /// <summary>
        /// Not used; GroupControlList searches again on every read.
        /// </summary>
        private IList<GroupControl> cacheGroupControlList;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GroupContainer class.
        /// </summary>
        public GroupContainer()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets a list of all <see cref="GroupControl"></see> controls in the current layout.
        /// </summary>
        public IList<GroupControl> GroupControlList
        {
            get
            {
                // A fresh search each time, so the list follows the current layout.
                return this.Find.AllByType<GroupControl>();
            }
        }

        /// <summary>
        /// Gets the number of all <see cref="GroupControl"/> controls in the current layout.
        /// </summary>
        public double GroupControlsNumber
        {
            get
            {
                // Each read repeats the full search.
                return this.GroupControlList.Count;
            }
        }

        /// <summary>
        /// Gets the root XAML tag of the control.
        /// </summary>
        public override string XamlTag
        {
            get
            {
                return "groupcontainer";
            }
        }
        #endregion

        #region Public methods

        /// <summary>
        /// Assigns reference of the actual element in the web page to the current GroupContainer.
        /// </summary>
        public override void AssignReference(AutomationReference reference)
        {
            base.AssignReference(reference);
        }
        #endregion Pubic methods
    }
}
