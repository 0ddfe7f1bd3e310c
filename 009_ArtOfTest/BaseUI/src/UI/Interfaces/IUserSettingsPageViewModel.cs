using System.Windows.Controls;

namespace Telerik.TestStudio.BaseUI.UI.Interfaces
{
    /// <summary>
    /// A page of the user settings window: its heading in the page list, its view, and whether its values can be saved.
    /// </summary>
    public interface IUserSettingsPageViewModel
    {
        string Heading { get; }

        bool IsValid { get; }

        UserControl View { get; }
    }
}
