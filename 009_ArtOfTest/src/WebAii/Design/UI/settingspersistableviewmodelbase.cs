/*
 * Abstract base for settings pages. Subclasses supply Heading, IsValid and View to meet
 * IUserSettingsPageViewModel, and they may override Persist.
 */
using ArtOfTest.WebAii.Design.UI;
using Telerik.TestStudio.BaseUI.UI.Interfaces;
using Telerik.Windows.Controls;

namespace ArtOfTest.WebAii.Design.UI
{
    public abstract class SettingsPersistableViewModelBase : ViewModelBase, IUserSettingsPageViewModel
    {
        public abstract string Heading
        {
            get;
        }

        public abstract bool IsValid
        {
            get;
        }

        /// <summary>
        /// View user control.
        /// </summary>
        public abstract System.Windows.Controls.UserControl View
        {
            get;
        }

        /// <summary>
        /// Does nothing by default, so a subclass that has nothing to save needs no override.
        /// </summary>
        public virtual void Persist()
        {
        }
    }
}
